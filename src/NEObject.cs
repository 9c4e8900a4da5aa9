/*
 * Plain variable holder used for scenes and for the per-run Local object. It follows the same
 * Register, Set, GetAsString and GetAsReference rules as NEMonobehaviour. Unlike NEMonobehaviour,
 * its Get throws for a missing key, and it has no pause state.
 */
using UnityEngine;

public class NEObject : INEHandled
{	
	protected NEDictionnary m_variables = new NEDictionnary ();

	public NEObject ()
	{
	}
	
	public void Register (string a_key, object a_object)
	{
		// Add throws on an existing key, so use Set to replace a value.
		m_variables.Add (a_key, a_object);
	}

	public bool Contains (string a_key)
	{
		return m_variables.ContainsKey (a_key);
	}
	
	public void Set (string a_key, object a_object)
	{
		if (m_variables.ContainsKey (a_key)) {
			m_variables [a_key] = a_object;
		} else {
			Register (a_key, a_object);
		}
	}

	public void Unregister (string a_key)
	{
		m_variables.Remove (a_key);
	}

	public T Get<T> (string a_key)
	{		
		return m_variables.Get<T> (a_key);
	}
	
	public string GetAsString (string a_key, bool a_stringEvaluationCompliant = false)
	{
		if (!m_variables.ContainsKey (a_key) || m_variables [a_key] == null) {
			return a_stringEvaluationCompliant ? NEUtils.MakeStringEvaluationCompliant (string.Empty) : string.Empty;
		}
		
		return a_stringEvaluationCompliant && m_variables [a_key].GetType () == typeof(string) ? NEUtils.MakeStringEvaluationCompliant (m_variables [a_key].ToString ()) : m_variables [a_key].GetType () == typeof(bool) ? m_variables [a_key].ToString ().ToLower () : m_variables [a_key].ToString ();
	}
	
	public INEHandled GetAsReference (string a_key)
	{
		if (m_variables.ContainsKey (a_key) && m_variables [a_key] is INEHandled) {
			return (INEHandled)m_variables [a_key];
		}
		
		return null;
	}
	
	public string ToString (bool a_stringEvaluationCompliant)
	{
		// Uses the type's own ToString, which NEScene overrides to return m_id.
		string value = ToString ();
		
		return a_stringEvaluationCompliant ? NEUtils.MakeStringEvaluationCompliant (value) : value;
	}
	
}
