/*
 * Serializable key/value pair, stored in MenuOption.m_setters lists.
 */
using UnityEngine;

[System.Serializable] 
public class MenuSetter {
	public string m_key;
	public string m_value;
}
