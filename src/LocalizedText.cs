/*
 * Keeps a tk2dTextMesh localized. Awake saves the mesh's authored text as a template, subscribes
 * to language changes and renders it. UpdateParameters resolves #key# tokens in the template,
 * fills %1, %2 with localized parameters and commits the mesh. It also remembers the parameters so
 * a language change can render again with them.
 */
using UnityEngine;

public class LocalizedText : MonoBehaviour {

	public tk2dTextMesh m_text;
	[HideInInspector]
	public string m_initialText;
	private string[] m_lastParameters;

	// Use this for initialization
	void Awake () {
		m_text = GetComponent<tk2dTextMesh>();
		m_initialText = m_text.text;
		LocalizationManager.instance.OnLanguageChange += updateText;

		// The first render has no parameters yet, so %n placeholders stay as written.
		updateText();	
	}

	public void UpdateParameters(string a_param){
		UpdateParameters(new string[]{a_param});
	}

	public void UpdateParameters(string[] a_params){
		m_lastParameters = a_params;

		string result = LocalizationManager.instance.LocalizeText(m_initialText);

		if(a_params != null){
			for(int i = 0; i < a_params.Length; ++i){
				result = result.Replace("%" + (i + 1), LocalizationManager.instance.LocalizeText(a_params[i]));
			}
		}
		m_text.text = result;
		m_text.Commit();
	}

	public string GetRealText(){
		return m_text.text;
	}

	private void updateText(){
		UpdateParameters(m_lastParameters);
	}

	void OnDestroy(){
		LocalizationManager.instance.OnLanguageChange -= updateText;
	}

	public string GetCurrentText(){
		string result = LocalizationManager.instance.LocalizeText(m_initialText);
		
		if(m_lastParameters != null){
			for(int i = 0; i < m_lastParameters.Length; ++i){
				result = result.Replace("%" + (i + 1), LocalizationManager.instance.LocalizeText(m_lastParameters[i]));
			}
		}
		return result;
	}
}
