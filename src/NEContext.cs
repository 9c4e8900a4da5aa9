/*
 * Maps names to objects, and tags resolve their first part against this map. Register and Set both
 * add or replace. Get returns null for an unknown name, and Unregister ignores one.
 */
using UnityEngine;
using System.Collections.Generic;

public class NEContext
{
	protected Dictionary<string, INEHandled> m_objects = new Dictionary<string, INEHandled>();

	public void Register (string a_name, INEHandled a_object)
	{
		if (m_objects.ContainsKey (a_name)) {
			Set (a_name, a_object);
		} else {
			m_objects.Add (a_name, a_object);
		}
	}

	public INEHandled Get (string a_key)
	{
		if (m_objects.ContainsKey (a_key)) {
			return m_objects [a_key];
		}
		
		return null;
	}

	public void Set (string a_key, INEHandled a_object)
	{
		m_objects [a_key] = a_object;
	}

	public void Clear ()
	{
		m_objects.Clear ();
	}

	public void Unregister (string a_name)
	{
		if (m_objects.ContainsKey (a_name)) {
			m_objects.Remove (a_name);
		}
	}
}
