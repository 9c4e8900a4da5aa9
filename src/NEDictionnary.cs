/*
 * Get casts the stored value and throws on a missing key or a mismatched type.
 */
using UnityEngine;
using System.Collections.Generic;

public class NEDictionnary : Dictionary<string, object>
{
	
	public T Get<T>(string a_key) {
		return (T)this [a_key];
	}

}
