/*
 * Credits panel that plays the validation sound when shown and returns to PanelMenu when the
 * shield action is pressed.
 */
using UnityEngine;

public class CreditsManager : MonoBehaviour {
	
	void OnEnable()
	{
		SoundManager.instance.play(SoundNames.MENU_VALIDATION);
	}
	
	void Update () {
		if(PermanentGameProperties.instance.menuActions.Shield.WasPressed)
		{
			SoundManager.instance.play(SoundNames.MENU_VALIDATION);
			PanelManager.instance.LoadPanel("PanelMenu");
		}
	}
}
