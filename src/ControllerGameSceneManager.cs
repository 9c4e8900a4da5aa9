/*
 * Holds a scene for a set time between a fade-in and a fade-out, then loads the scene named by the
 * persistent "levelScene" value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControllerGameSceneManager : MonoBehaviour {


	public float timeStay = 6;
	private SpriteCameraFade camFade;

	void Awake() {
		camFade = GameObject.Find("FadePixel").GetComponent<SpriteCameraFade>();

	}
	
	// Use this for initialization
	void Start () {
		camFade.SetScreenOverlayColor(Color.black);
		camFade.StartFade(new Color(0,0,0,0), 0.5f);
		// With the default of 6, Leave runs 6 seconds after Start, long after the 0.5 s fade-in.
		Invoke ("Leave", timeStay);

	}
	
	void Leave(){
		camFade.SetScreenOverlayColor(new Color(0,0,0,0));
		camFade.StartFade(Color.black, 0.3f, delegate() {
			SceneManager.LoadScene(PermanentGameProperties.instance.GetValue("levelScene"));	
		});
	}
}
