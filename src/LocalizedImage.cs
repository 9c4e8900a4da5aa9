/*
 * Sets its tk2dSprite to the prefix, an underscore and the current language code, so prefix title
 * with code en gives title_en, and does this again whenever the language changes.
 */
using UnityEngine;

public class LocalizedImage : MonoBehaviour {

	[HideInInspector]
	public tk2dSprite m_image;
	public string m_imagePrefix;

	// Use this for initialization
	void Awake () {
		m_image = GetComponent<tk2dSprite>();
		LocalizationManager.instance.OnLanguageChange += updateImage;

		updateImage();	
	}
	
	private void updateImage(){
		m_image.SetSprite(m_imagePrefix + "_" + LocalizationManager.instance.GetCurrentLanguage().m_code);
	}

	public void SetImage(string a_name){
		m_imagePrefix = a_name;
		updateImage();
	}

	void OnDestroy(){
		LocalizationManager.instance.OnLanguageChange -= updateImage;
	}
}
