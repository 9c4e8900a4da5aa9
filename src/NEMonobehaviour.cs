/*
 * Unity component base that carries a named-variable store readable from narrative tags, plus a
 * pause switch. Every assignment to Paused calls onEnterPause or onExitPause, even when the value
 * does not change. Variables are read through Get, GetAsString or GetAsReference, and GetAsString
 * shapes text for expression evaluation.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NEMonobehaviour : MonoBehaviour, INEHandled, IPausable
{	
	protected bool m_paused = false;
	protected NEDictionnary m_variables = new NEDictionnary ();

	// IPausable
	public bool Paused {
		get {
			return m_paused;
		}
		set {
			m_paused = value;
			
			if (m_paused) {
				onEnterPause ();
			} else {
				onExitPause ();
			}
		}
	}
	
	public virtual void onEnterPause ()
	{
	}
	
	public virtual void onExitPause ()
	{
	}

	// UNITY
	public virtual void Start ()
	{
	}

	public virtual void OnDestroy ()
	{
	}
	
	// NEObject
	public void Register (string a_key, object a_object)
	{
		m_variables.Add (a_key, a_object);
	}

	public void Unregister (string a_key)
	{
		m_variables.Remove (a_key);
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
	
	/// <summary>
	/// Unlike NEObject.Get, a missing key yields default(T) rather than throwing.
	/// </summary>
	public T Get<T> (string a_key)
	{
		if (m_variables.ContainsKey (a_key)) {
			return m_variables.Get<T> (a_key);
		}
		
		return default(T);
	}
	
	public string GetAsString (string a_key, bool a_stringEvaluationCompliant = false)
	{
		if (!m_variables.ContainsKey (a_key) || m_variables [a_key] == null) {
			return a_stringEvaluationCompliant ? NEUtils.MakeStringEvaluationCompliant (string.Empty) : string.Empty;
		}
		
		// When compliant, strings are wrapped in quotes. Booleans become lower-case "true" or
		// "false" so expressions can read them, and other values use ToString.
		return a_stringEvaluationCompliant && m_variables [a_key].GetType () == typeof(string) ? NEUtils.MakeStringEvaluationCompliant (m_variables [a_key].ToString ()) : m_variables [a_key].GetType () == typeof(bool) ? m_variables [a_key].ToString ().ToLower () : m_variables [a_key].ToString ();
	}
	
	public INEHandled GetAsReference (string a_key)
	{
		if (m_variables.ContainsKey (a_key) && m_variables [a_key] is INEHandled) {
			return (INEHandled)m_variables [a_key];
		}
		
		return null;
	}
	
	// String Object
	public override string ToString ()
	{
		// The GameObject name is what a tag prints when its path ends on this object.
		return this.name;
	}
	
	public string ToString (bool a_stringEvaluationCompliant)
	{
		string value = ToString ();
		
		return a_stringEvaluationCompliant ? NEUtils.MakeStringEvaluationCompliant (value) : value;
	}
}
