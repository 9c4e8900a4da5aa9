using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Option choosing one entry of a list, written "value:label|value:label" in the option's value (a
/// bare "value" is its own label). currentValue is the index; the chosen value is stored under the
/// option's key like a numeric item's, and an option with read="true" starts on the value held there.
/// </summary>
public class CustomEnumMenuItem : CustomMenuItem {
	public List<string> values;
	public List<string> labels;

	public override bool Selected
	{
		get{
			return m_selected;
		}
		set{
			base.Selected = value;
			tk2dTextMesh label = transform.FindChild("Label").GetComponent<tk2dTextMesh>();
			label.color = textMesh.m_text.color;
			m_alphas[label] = label.color.a;
		}
	}

	public string getCurrentValue() {
		return values[currentValue];
	}

	public override void setValue(int newValue)
	{
		showValue(newValue);

		if(!string.IsNullOrEmpty(m_menuOption.m_key))
		{
			PermanentGameProperties.instance.SetValue(m_menuOption.m_key, getCurrentValue());
		}
	}

	private void showValue(int newValue)
	{
		currentValue = newValue;
		textMesh.UpdateParameters(labels[currentValue]);
	}

	public override void Initialize(MenuOption a_option)
	{
		m_menuOption = a_option;
		readValues();
		showValue(startValue());

		LocalizedText label = transform.FindChild("Label").GetComponent<LocalizedText>();
		label.UpdateParameters(m_menuOption.m_label);

		setWidth();

		// Laid out as CustomNumericMenuItem: the label sits left of the value.
		transform.FindChild("Label").localPosition = Vector3.left * (40 + pixelWidth / 2);
		transform.localPosition += Vector3.right * (40 + pixelWidth / 2 + 
			label.m_text.GetEstimatedMeshBoundsForString(label.GetRealText()).size.x) / 2;
	}

	protected virtual void readValues()
	{
		values = new List<string>();
		labels = new List<string>();
		foreach(string entry in m_menuOption.m_value.Split('|'))
		{
			string[] pair = entry.Split(':');
			values.Add(pair[0]);
			labels.Add(pair[pair.Length - 1]);
		}
	}

	protected virtual int startValue()
	{
		string held = m_menuOption.m_read ? PermanentGameProperties.instance.GetValue(m_menuOption.m_key, true) : null;
		return string.IsNullOrEmpty(held) ? int.Parse(m_menuOption.m_default) : values.IndexOf(held);
	}

	protected override void setWidth()
	{
		// Measured on the widest label so the width stays fixed while the value changes.
		pixelWidth = 0;
		foreach(string label in labels)
		{
			pixelWidth = Mathf.Max(pixelWidth, textMesh.m_text.GetEstimatedMeshBoundsForString(LocalizationManager.instance.LocalizeText(label)).size.x);
		}
	}
}
