/*
 * Serializable record of one menu entry: name, label, value, type, optional event method and
 * key/value setters, with m_view linking its displayed item.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable] 
public class MenuOption {
		public string m_name;
		public string m_label;
		public string m_value;
		public string m_default;
		public string m_unlockable;
		public string m_key;
		public string m_event; // Launch the associated event method
		public MenuOptionType m_type;
		public CustomMenuItem m_view;
		public bool m_write = false;
		public bool m_read = false;
		public List<MenuSetter> m_setters = null;
}
