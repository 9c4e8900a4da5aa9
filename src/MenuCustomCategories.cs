/*
 * Categories menu row whose cursor moves across its CustomGameItem children. Position 0 is the
 * row's own label, which toggles every item at once; positions 1 to Count map to individual items.
 * Justify shifts the row to the anchor while moving the "Options" child back by the same gap.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuCustomCategories : CustomMenuItem {
	
	List<CustomGameItem> m_Items;
	
	/// <summary>
	/// 0 means the label; any n ≥ 1 refers to m_Items[n − 1].
	/// </summary>
	int m_CurrentIndex;
	
	public float m_ItemWidth = 50f;
	
	public override bool Selected {
		get {
			return m_selected;
		}
		set {
			m_selected = value;
			if (m_selected) {
				m_CurrentIndex = 0;
			}
			textMesh.m_text.color = m_selected ? ConstantDefs.COLOR_SELECTED : ConstantDefs.COLOR_UNSELECTED;
		}
	}
	
	public override void Awake ()
	{
		base.Awake();
		m_Items = new List<CustomGameItem>(GetComponentsInChildren<CustomGameItem>());
		Selected = false;
	}
	
	public void ChangeItemSelected(int a_delta, MenuCursorHandler a_Cursor) {
		m_CurrentIndex += a_delta;
		// The index wraps over Count + 1 positions: stepping back from 0 lands on Count, the last
		// item, and stepping past Count returns to 0.
		if (m_CurrentIndex < 0) {
			m_CurrentIndex = m_Items.Count;
		}
		if (m_CurrentIndex > m_Items.Count) {
			m_CurrentIndex = 0;
		}
		// On the label the cursor spans the row width plus 50; on an item it uses m_ItemWidth.
		a_Cursor.setWidth(m_CurrentIndex == 0 ? pixelWidth + 50f : m_ItemWidth);
		a_Cursor.transform.position = m_CurrentIndex == 0 ? transform.FindChild("Anchor").position : m_Items[m_CurrentIndex-1].transform.position;
	}
	
	public void SwitchItem() {
		if (m_CurrentIndex == 0) {
			// Every item gets the opposite of the first item's state, so mixed states become
			// uniform. Locked items stay active because of their own setter.
			bool active = !m_Items[0].Active;
			foreach (CustomGameItem cgi in m_Items) {
				cgi.Active = active;
			}
		}
		else {
			m_Items[m_CurrentIndex-1].Active = !m_Items[m_CurrentIndex-1].Active;
		}
	}
	
	public override void Justify (float a_anchorX)
	{
		m_anchorX = a_anchorX;
		// The row moves right by the distance between −m_anchorX and its left anchor, and
		// "Options" moves left by the same amount so its world position is unchanged.
		var gap = Mathf.Abs(-m_anchorX - LeftAnchor().x);
		transform.position += Vector3.right * gap;
		transform.FindChild("Options").position += Vector3.left * gap;
	}
}
