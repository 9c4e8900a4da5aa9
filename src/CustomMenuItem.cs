/*
 * Menu rows that show an integer: the numeric item prints its value as text and saves it to the
 * game properties, while the slider subclass draws it as a clipped bar and stores it as a sound
 * volume. Initialize reads the option, sets the starting value through the overridable setValueUI,
 * then lays out the label; setValue is the path for user changes. Both Selected setters colour the
 * text from lock state and selection and record the resulting alpha in m_alphas.
 */
using UnityEngine;
using System;
using ElreNexStoryFlow;

public class CustomNumericMenuItem : CustomMenuItem
{
	public int minValue;
	public int maxValue;

	public override bool Selected
	{
		get{
			return m_selected;
		}
		set{
			m_selected = value;
			LocalizedText label = transform.FindChild("Label").GetComponent<LocalizedText>();

			// A locked unlockable takes the locked colour whatever the selection; otherwise the
			// colour follows the selected flag.
			textMesh.m_text.color = (m_menuOption != null && !string.IsNullOrEmpty(m_menuOption.m_unlockable) &&
				(ProgressionManager.instance.m_unlockables[m_menuOption.m_unlockable].Locked))?
				ConstantDefs.COLOR_LOCKED : (m_selected ?  ConstantDefs.COLOR_SELECTED : ConstantDefs.COLOR_UNSELECTED);
			label.m_text.color = (m_menuOption != null && !string.IsNullOrEmpty(m_menuOption.m_unlockable) &&
				(ProgressionManager.instance.m_unlockables[m_menuOption.m_unlockable].Locked))?
				ConstantDefs.COLOR_LOCKED : (m_selected ?  ConstantDefs.COLOR_SELECTED : ConstantDefs.COLOR_UNSELECTED);

			m_alphas[textMesh.m_text] = textMesh.m_text.color.a;
			m_alphas[label.m_text] = textMesh.m_text.color.a;
		}
	}

 	protected virtual void setValueUI(int newValue)
	{
		currentValue = newValue;
		textMesh.UpdateParameters(currentValue.ToString());
	}

	public override void setValue(int newValue)
	{
		setValueUI(newValue);

		if(!string.IsNullOrEmpty(m_menuOption.m_key))
		{
			PermanentGameProperties.instance.SetValue(m_menuOption.m_key, currentValue.ToString());
		}
	}

	public override void Initialize(MenuOption a_option)
	{
		m_menuOption = a_option;

		// The option value holds the range as two integers split by '|', e.g. "0|10" gives
		// minValue 0 and maxValue 10; a missing part or a non-integer throws.
		string[] values = a_option.m_value.Split(new char[]{'|'});
		minValue = int.Parse(values[0]);
		maxValue = int.Parse(values[1]);

		setValueUI(int.Parse(a_option.m_default));

		LocalizedText label = transform.FindChild("Label").GetComponent<LocalizedText>();
		label.UpdateParameters(m_menuOption.m_label);

		textMesh.UpdateParameters(currentValue.ToString());
		
		// pixelWidth must be set before positioning, because both offsets below depend on it.
		setWidth();

		// The label sits left of the value by 40 plus half the value width, and the whole item
		// shifts right by half of that span plus the label width so the pair is centred; with
		// pixelWidth 20 the label goes to x -50.
		transform.FindChild("Label").localPosition = Vector3.left * (40 + pixelWidth / 2);
		transform.localPosition += Vector3.right * (40 + pixelWidth / 2 + 
			label.m_text.GetEstimatedMeshBoundsForString(LocalizationManager.instance.LocalizeText(label.m_text.text)).size.x) / 2;
	}

    protected override void setWidth()
    {
		pixelWidth = textMesh.m_text.GetEstimatedMeshBoundsForString(maxValue.ToString()).size.x;
	}
}

public class CustomSliderMenuItem : CustomNumericMenuItem 
{
	private tk2dSprite m_frame;
	private tk2dClippedSprite m_sprite;
	private Rect m_rect;

	public override bool Selected
	{
		get{
			return m_selected;
		}
		set{
			m_selected = value;
			LocalizedText label = transform.FindChild("Label").GetComponent<LocalizedText>();

			textMesh.m_text.color = (!string.IsNullOrEmpty(m_menuOption.m_unlockable) &&
				(ProgressionManager.instance.m_unlockables[m_menuOption.m_unlockable].Locked))?
				ConstantDefs.COLOR_LOCKED : (m_selected ?  ConstantDefs.COLOR_SELECTED : ConstantDefs.COLOR_UNSELECTED);
			label.m_text.color = (!string.IsNullOrEmpty(m_menuOption.m_unlockable) &&
				(ProgressionManager.instance.m_unlockables[m_menuOption.m_unlockable].Locked))?
				ConstantDefs.COLOR_LOCKED : (m_selected ?  ConstantDefs.COLOR_SELECTED : ConstantDefs.COLOR_UNSELECTED);

			m_alphas[textMesh.m_text] = textMesh.m_text.color.a;
			m_alphas[label.m_text] = textMesh.m_text.color.a;
			m_frame.color = textMesh.m_text.color;
			m_sprite.color = textMesh.m_text.color;
			m_alphas[m_frame] = textMesh.m_text.color.a;
			m_alphas[m_sprite] = textMesh.m_text.color.a;
		}
	}

	protected override void setWidth(){}

	protected override void setValueUI(int newValue)
	{
		currentValue = newValue;
		// The fill fraction is the value over the range size: with minValue 0 and maxValue 10, a
		// value of 5 clips the bar to width 0.5.
		m_rect.width = (float)(newValue) / (maxValue - minValue);
		m_sprite.ClipRect = m_rect;
	}

	public override void setValue(int newValue)
	{
		setValueUI(newValue);
		SoundManager.instance.SetVolumeDiscrete (m_menuOption.m_key, newValue);
	}

	public override void Initialize(MenuOption a_option)
	{
		// The sprites and clip rect must be fetched before base.Initialize, because it calls this
		// class's setValueUI, which writes to them.
		m_frame = GetComponentInChildren<tk2dSprite>();
		m_sprite = GetComponentInChildren<tk2dClippedSprite>();
		m_rect = m_sprite.ClipRect;

		base.Initialize(a_option);

		// The bar replaces the number, so the value text is cleared, and the starting value comes
		// from the sound manager's stored volume rather than the option default.
		textMesh.UpdateParameters("");

		setValueUI(SoundManager.instance.GetVolumeDiscrete(m_menuOption.m_key));
	}

	public override Vector3 LeftAnchor()
	{
		tk2dTextMesh label = transform.FindChild("Label").GetComponent<tk2dTextMesh>();
		return label.transform.position + Vector3.left * label.GetEstimatedMeshBoundsForString(LocalizationManager.instance.LocalizeText(label.text)).size.x;
	}
}
