/*
 * Shows the start-of-round "ready" animation: Play activates it and vibrates all controllers, and
 * stop hides it and, unless the game is over, switches to the start-shot vibration and starts the
 * game.
 */
using UnityEngine;

public class ReadyAnimationScript : MonoBehaviour
{
    protected Animation anim;
    protected tk2dTextMesh[] textMeshes;
    private PlayerManager playerManager;

    public void Play ()
    {
        gameObject.SetActive(true);
        if (anim != null) {
            anim.Play();
            // The start vibration only fires when an Animation component was found.
            playerManager.VibrateAll(ConstantDefs.VIB_START_INTENSITY, ConstantDefs.VIB_START_TIME);
        }
    }

	public void stop ()
    {
        if (anim != null) {
            anim.Stop();
        }
        gameObject.SetActive(false);

        // After a game over, ending the animation starts nothing, so no new round begins.
        if (playerManager.getCurrentState() != ConstantDefs._MATCH_MAKING_STATES.GAME_OVER)
        {
            playerManager.StopVibrationAll();
            playerManager.VibrateAll(ConstantDefs.VIB_STARTSHOT_INTENSITY, ConstantDefs.VIB_STARTSHOT_TIME);
            playerManager.startGame();
        }
	}

	private void Awake ()
    {
        anim = GetComponent<Animation>();
        playerManager = GameObject.Find("SceneManager").GetComponent<PlayerManager>();
	}

    public void flash()
    {
        // Unlike the other animation scripts, this flash looks for FadePixelFlash as a sibling
        // under the same parent, not by a scene-wide search.
        SpriteCameraFade camFade = transform.parent.FindChild("FadePixelFlash").GetComponent<SpriteCameraFade>();
        camFade.SetScreenOverlayColor(Color.white);
        camFade.StartFade(new Color(1, 1, 1, 0), 0.1f);
    }
}
