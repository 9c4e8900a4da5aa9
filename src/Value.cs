/*
 * Plain pair of a string key and a string value, used by LaunchGame's lists.
 */
using UnityEngine;

public class Value
{
	public string m_key;
	public string m_value;
}
