/*
 * Generic holder wrapping a single public value of type T.
 */
using UnityEngine;

public class NEValue <T> {

	public T m_value;
	
}
