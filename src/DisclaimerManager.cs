/*
 * Disclaimer scene that fades in from black, then on any key fades back to black and loads
 * MainTitle once that fade's callback runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DisclaimerManager : MonoBehaviour {

	SpriteCameraFade camFade;

	// Use this for initialization
	void Start () {
		camFade = GameObject.Find("FadePixelScreen").GetComponent<SpriteCameraFade>();
		camFade.SetScreenOverlayColor(Color.black);
		camFade.StartFade(new Color(0,0,0,0), .5f);
	}

	// Update is called once per frame
	void Update () {
		if(Input.anyKeyDown) {
			camFade.SetScreenOverlayColor(new Color(0,0,0,0));
			camFade.StartFade(Color.black, .5f, () => {
				SceneManager.LoadScene("MainTitle");
			});
		}
	}
}
