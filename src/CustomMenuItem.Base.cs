using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One row of a menu: a localized text (the option's label) with an "Anchor" child for the cursor.
/// The value kinds derive from it; a plain item has no value of its own.
/// </summary>
public class CustomMenuItem : MonoBehaviour {
	public MenuOption m_menuOption;
	public LocalizedText textMesh;
	public int currentValue;
	public float pixelWidth;
	protected bool m_selected;
	protected float m_anchorX;
	// Full alpha of each text or sprite of the item, recorded by Selected; setApha scales these.
	protected Dictionary<Object, float> m_alphas;

	public virtual bool Selected {
		get {
			return m_selected;
		}
		set {
			m_selected = value;
			// An item counts as locked only when its option names an unlockable.
			textMesh.m_text.color = (m_menuOption != null && !string.IsNullOrEmpty(m_menuOption.m_unlockable) &&
				(ProgressionManager.instance.m_unlockables[m_menuOption.m_unlockable].Locked))?
				ConstantDefs.COLOR_LOCKED : (m_selected ?  ConstantDefs.COLOR_SELECTED : ConstantDefs.COLOR_UNSELECTED);
			m_alphas[textMesh.m_text] = textMesh.m_text.color.a;
		}
	}

	public virtual void Awake() {
		textMesh = GetComponent<LocalizedText>();
		m_alphas = new Dictionary<Object, float>();
	}

	/// <summary>
	/// A null option (an item placed in the scene) keeps the text it was designed with.
	/// </summary>
	public virtual void Initialize(MenuOption a_option) {
		m_menuOption = a_option;
		if(m_menuOption != null)
		{
			textMesh.UpdateParameters(m_menuOption.m_label);
		}
		setWidth();
	}

	public virtual void setValue(int newValue) {
		currentValue = newValue;
	}

	/// <summary>
	/// Initialize only shows a value, so leaving the menu stores the shown value of every keyed
	/// item through setValue.
	/// </summary>
	public void ValidateValue() {
		if(m_menuOption != null && !string.IsNullOrEmpty(m_menuOption.m_key))
		{
			setValue(currentValue);
		}
	}

	public void UpdateTextMesh(string a_text) {
		textMesh.UpdateParameters(a_text);
		setWidth();
	}

	public void setApha(float a_alpha) {
		foreach(KeyValuePair<Object, float> pair in m_alphas)
		{
			if(pair.Key is tk2dTextMesh)
			{
				tk2dTextMesh text = (tk2dTextMesh)pair.Key;
				Color color = text.color;
				color.a = pair.Value * a_alpha;
				text.color = color;
			}
			else
			{
				tk2dBaseSprite sprite = (tk2dBaseSprite)pair.Key;
				Color color = sprite.color;
				color.a = pair.Value * a_alpha;
				sprite.color = color;
			}
		}
	}

	/// <summary>
	/// Moves the item so its left edge sits at x = -a_anchorX.
	/// </summary>
	public virtual void Justify(float a_anchorX) {
		m_anchorX = a_anchorX;
		transform.position += Vector3.right * (-m_anchorX - LeftAnchor().x);
	}

	/// <summary>
	/// Left edge of the text, which is centred on its object.
	/// </summary>
	public virtual Vector3 LeftAnchor() {
		return textMesh.transform.position + Vector3.left * pixelWidth / 2;
	}

	protected virtual void setWidth() {
		pixelWidth = textMesh.m_text.GetEstimatedMeshBoundsForString(textMesh.m_text.text).size.x;
	}
}
