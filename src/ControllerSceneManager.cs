/*
 * Plays a sound and opens the controls menu each time the object is enabled, and returns to the
 * menu panel when the shield action is pressed while default actions are not listening.
 */
using UnityEngine;

public class ControllerSceneManager : MonoBehaviour {

	private tk2dTextMesh titleTm;
	private PermanentGameProperties gameProperties;
	private GameObject[] itemsGameObjects;

	void Awake() {
		// Stays null when no object named "_PermanentGameProperties" exists in the scene.
		gameProperties = GameObject.Find("_PermanentGameProperties") == null ? null : GameObject.Find("_PermanentGameProperties").GetComponent<PermanentGameProperties>();
	}

	// Use this for initialization
	void OnEnable () {
		SoundManager.instance.play(15);
		transform.parent.GetComponentInChildren<MenuManager>().LoadMenu("ControlsMenu");
	}
	
	// Update is called once per frame
	void Update () {

		if(!PermanentGameProperties.instance.defaultActions.m_Listening){
			if(gameProperties.menuActions.Shield.WasPressed){
				SoundManager.instance.play(15);
				PanelManager.instance.LoadPanel("PanelMenu");
			}
		}
	}
}
