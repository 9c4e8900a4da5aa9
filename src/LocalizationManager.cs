/*
 * Persistent singleton that loads one tab-separated text table from Resources into a dictionary of
 * key to string for each language, and serves lookups for the current language index. Read splits
 * the file into lines, and each line into a key column followed by one column per entry of
 * m_languages, in order. LocalizeText replaces #key# tokens, and LocalizeTextWithParameters also
 * fills %1, %2 placeholders. ChangeLanguage stores the new index and raises OnLanguageChange so
 * subscribers such as LocalizedText and LocalizedImage refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;

public class LocalizationManager : MonoBehaviour {

	private static readonly string c_lineSeparator = ((char)0x2028).ToString ();
	private static readonly string c_paragraphSeparator = ((char)0x2029).ToString ();

	/// <summary>
	/// Matches a tab only when an even number of quote marks follow it to the end of the line, so
	/// tabs inside quoted cells do not split.
	/// </summary>
	const string SPLIT_RE = @"\t(?=(?:[^""]*""[^""]*"")*(?![^""]*""))";
	const string LINE_SPLIT_RE = @"\r\n|\n\r|\n|\r";
	static char[] TRIM_CHARS = { '\"' };

	public LocalizationEvent OnLanguageChange;
	public Language[] m_languages = new Language[0];
	public Dictionary<string, Dictionary<string, string>> m_texts;

	public static LocalizationManager instance{ get; private set;}

	public int m_currentLanguageIndex;

	private void Awake(){
		// A second instance destroys its own GameObject, so only the first one survives across
		// scenes.
		if (instance != null && instance != this) {
			Destroy(this.gameObject);
		} else {
			instance = this;

			loadTextFiles();

			// The stored language index defaults to 0, and int.Parse throws if the stored value is
			// not a number.
			m_currentLanguageIndex = int.Parse( PermanentGameProperties.instance.GetValue(ConstantDefs.FIELD_LANGUAGE, true, "0"));

			DontDestroyOnLoad(this.gameObject);
		}
	}

	private void loadTextFiles(){
		m_texts = new Dictionary<string, Dictionary<string, string>>();

		if (m_languages != null) {
			Dictionary<string, string>[] lResults = Read (Resources.Load ("texts/SRS_texts - all") as TextAsset);

			for(int i = 0; i < m_languages.Length; ++i){
				// Column i+1 of the file maps to m_languages[i], since Read returns one dictionary
				// per language in that order.
				m_texts.Add(m_languages[i].m_code, lResults[i]);
			}
		}
	}

	public string LocalizeText(string a_text){
		// A token is word characters between two # signs, so "Go #menu_ok#" becomes "Go " plus
		// GetText("menu_ok"). Duplicate tokens are collected once, because each Replace already
		// covers every occurrence.
		Regex rg = new Regex(@"#\w+#");
		List<string>m = new List<string>();

		string result = a_text;

		foreach (Match match in rg.Matches(a_text))
		{
			if(!m.Contains(match.Value)){
				m.Add(match.Value);
			}
		}

		foreach(String s in m){
			result = result.Replace(s, GetText(s.Substring(1, s.Length - 2)));
		}

		return result;
	}

	public string LocalizeTextWithParameters(string a_text, string[] a_params, bool a_breaksForSpace = false){
		string result = LocalizeText(a_text);

		if(a_breaksForSpace){
			result = ReplaceLineBreaks(result, " ");
		}
		
		if(a_params != null){
			for(int i = 0; i < a_params.Length; ++i){
				// Each parameter is localized too, so a parameter may itself carry #key# tokens.
				string l = instance.LocalizeText(a_params[i]);

				if(a_breaksForSpace){
					l = ReplaceLineBreaks(l, " ");
				}

				result = result.Replace("%" + (i + 1), l);
			}
		}

		return result;
	}
		
	public string GetText(string a_textId){
		// An unknown key is logged and returned unchanged, so missing text shows its key.
		if(!m_texts[m_languages[m_currentLanguageIndex].m_code].ContainsKey(a_textId)){
			Debug.Log("Key not found :" + a_textId);
			return a_textId;
		}

		return m_texts[m_languages[m_currentLanguageIndex].m_code][a_textId];
	}

	public Dictionary<string, string>[] Read(TextAsset data){
		Dictionary<string, string>[] result = new Dictionary<string, string>[m_languages.Length];

		for(int i = 0; i < m_languages.Length; ++i){
			result[i] = new Dictionary<string, string>();
		}

		string[] lines = Regex.Split (data.text, LINE_SPLIT_RE);
		
		// A file with one line or none yields empty dictionaries.
		if(lines.Length <= 1) {
			return result;
		}
		
		for(int i = 0; i < lines.Length; i++) {
			// Outer quotes are trimmed from the whole line before it is split.
			string value = lines[i].TrimStart(TRIM_CHARS).TrimEnd(TRIM_CHARS);
			
			if (string.IsNullOrEmpty(value)){
				continue;
			}
			
			string[] entries = Regex.Split(value, SPLIT_RE);

			// Lines without a tab are skipped.
			if(entries.Length < 2){
				continue;
			}
			
			string key = entries[0];
			key = key.TrimStart(TRIM_CHARS).TrimEnd(TRIM_CHARS);
			
			for(int j = 1; j < m_languages.Length + 1; j++) {
				string text = entries[j];
				// Literal \n sequences in a cell become real line breaks.
				text = text.TrimStart(TRIM_CHARS).TrimEnd(TRIM_CHARS).Replace("\\n", "\n");
				
				// Empty keys and empty cells are skipped. For a duplicate key the first value is
				// kept and a warning is logged.
				if (!string.IsNullOrEmpty (key) && !string.IsNullOrEmpty (text)) {
					if(result[j - 1].ContainsKey(key)){
						Debug.LogWarning("The key '" + key + "' already exists");
						continue;
					}

					result[j - 1].Add(key, text);
				}
			}
		}
		
		return result;
	}

	/// <summary>
	/// \r\n is replaced first so a CRLF pair becomes one replacement rather than two.
	/// </summary>
	public static string ReplaceLineBreaks(string a_string, string a_replaceWith){
		return a_string.Replace ("\r\n", a_replaceWith)
			.Replace ("\n", a_replaceWith)
			.Replace ("\r", a_replaceWith)
			.Replace (c_lineSeparator, a_replaceWith)
			.Replace (c_paragraphSeparator, a_replaceWith);
	}

	public void ChangeLanguage(int a_NewLanguage) {
		Debug.Log("Changing value");
		m_currentLanguageIndex = a_NewLanguage;
		// The index is saved as a string in PlayerPrefs before subscribers are notified.
		PlayerPrefs.SetString(ConstantDefs.FIELD_LANGUAGE, m_currentLanguageIndex.ToString());

		if(OnLanguageChange != null){
			OnLanguageChange.Invoke();
		}
	}

	public Language GetCurrentLanguage(){
		return m_languages[m_currentLanguageIndex];
	}

	#region events

	public delegate void LocalizationEvent();

	#endregion
}
