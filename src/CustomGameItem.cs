/*
 * Toggle for one custom-game option. It dims when inactive and, if ProgressionManager marks its
 * unlockable as locked, is forced active and shown with its Lock child.
 */
using UnityEngine;

public class CustomGameItem : MonoBehaviour {
	public string m_Id;
	public bool m_Default = true;
	public int m_Flag = -1;
	
	private bool m_Active;
	public bool Active {
		get {
			return m_Active;
		}
		set {
			// A locked item ignores the assigned value and stays active. This branch expects a
			// child named "Lock" to exist, whereas the unlocked branch checks for it first.
			if (m_Locked) {
				m_Active = true;
				transform.FindChild("Lock").GetComponent<tk2dSprite>().color = Color.white;
				m_Sprite.color = ConstantDefs.COLOR_LOCKED;
			} else {
				m_Active = value;
				if (transform.FindChild("Lock") != null) {
					transform.FindChild("Lock").GetComponent<tk2dSprite>().color = Color.clear;
				}
				// Inactive items show grey at half alpha, and any child text copies the sprite
				// colour.
				m_Sprite.color = m_Active ? Color.white : new Color(0.45f, 0.45f, 0.45f, 0.5f);
				if (m_Text != null) {
					m_Text.color = m_Sprite.color;
				}
			}
		}
	}
	
	bool m_Locked;
	tk2dSprite m_Lock;
	tk2dSprite m_Sprite;
	tk2dTextMesh m_Text;
	
	// Use this for initialization
	void Awake () {
		m_Sprite = GetComponent<tk2dSprite>();
		m_Text = GetComponentInChildren<tk2dTextMesh>();
		m_Locked = ProgressionManager.instance.m_unlockables.ContainsKey(ConstantDefs.ITEM_PREFIX + m_Id) && ProgressionManager.instance.m_unlockables[ConstantDefs.ITEM_PREFIX + m_Id].Locked;
		Active = true;
	}
}
