/*
 * Keeps the screen black for two seconds and then fades it clear over half a second. After
 * holding, it fades back to black and loads the MainTitle scene. The timing runs as one coroutine
 * started from Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SplashScreenManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
       StartCoroutine(splashSequence());
	}

    private IEnumerator splashSequence()
    {
        SpriteCameraFade camFade = GameObject.Find("FadePixelScreen").GetComponent<SpriteCameraFade>();
        camFade.SetScreenOverlayColor(Color.black);

        yield return new WaitForSeconds(2.0f);

        camFade.StartFade(new Color(0, 0, 0, 0), 0.5f, null);

        // This wait includes the half-second fade-in, so the clear screen shows for about 2.5
        // seconds.
        yield return new WaitForSeconds(3.0f);

        camFade.SetScreenOverlayColor(new Color(0, 0, 0, 0));

        camFade.StartFade(new Color(0, 0, 0, 1), 0.5f, null);
        yield return new WaitForSeconds(0.5f);

        SceneManager.LoadScene("MainTitle");
    }
}
