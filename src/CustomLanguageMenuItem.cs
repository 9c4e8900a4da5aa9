using System.Collections.Generic;

/// <summary>
/// Enum item over LocalizationManager's languages: the value is the language index, shown by its
/// label, and it starts on the current language.
/// </summary>
public class CustomLanguageMenuItem : CustomEnumMenuItem {

	protected override void readValues()
	{
		values = new List<string>();
		labels = new List<string>();
		for(int i = 0; i < LocalizationManager.instance.m_languages.Length; ++i)
		{
			values.Add(i.ToString());
			labels.Add(LocalizationManager.instance.m_languages[i].m_label);
		}
	}

	protected override int startValue()
	{
		return LocalizationManager.instance.m_currentLanguageIndex;
	}
}
