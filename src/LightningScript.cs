/*
 * Runs an endless coroutine of random lightning flashes. After a wait of 0.5 to 20 seconds, a
 * white screen overlay fades to transparent. At the same time the ambient light drops to black and
 * lerps back to its value from Start, and one of two thunder sounds plays.
 */
using UnityEngine;
using System.Collections;

public class LightningScript : MonoBehaviour {

    private SpriteCameraFade camFade;
    private Color defaultAmbientLight;
    private SoundManager   soundManager; 

	// Use this for initialization
	void Start () 
    {
        camFade      = GameObject.Find("LightningPixelFlash").GetComponent<SpriteCameraFade>();
        soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        defaultAmbientLight = RenderSettings.ambientLight;
        StartCoroutine(launchLightning());
	}

    IEnumerator launchLightning()
    {
        while (true)
        {
            //Wait few seconds
            yield return new WaitForSeconds(Random.Range(0.5f, 20f));

            float dampTime = Random.Range(0.3f, 0.7f);
            camFade.SetScreenOverlayColor(Color.white);
            RenderSettings.ambientLight = Color.black;
            camFade.StartFade(new Color(1f, 1f, 1f, 0f), dampTime, null);
            // The ambient light recovers over 1.5 times the fade time; for example, a 0.4 s fade
            // gives 0.6 s.
            dampTime *= 1.5f;

            float startTime = Time.time;
            // Range(0, 10) yields 0 to 9; values 6 to 9 pick Lightning1 and the rest pick
            // Lightning2.
            soundManager.play(Random.Range(0,10) > 5 ? SoundManager.SoundName.Lightning1 : SoundManager.SoundName.Lightning2);

            while (Time.time - startTime < dampTime)
            {
                RenderSettings.ambientLight = Color.Lerp(Color.black, defaultAmbientLight, (Time.time - startTime)/dampTime);
                yield return new WaitForEndOfFrame();
            }

            // Sets the exact starting value, because the lerp loop exits before reaching t = 1.
            RenderSettings.ambientLight = defaultAmbientLight;
        }
        
    }
}
