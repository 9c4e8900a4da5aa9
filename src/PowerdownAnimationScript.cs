/*
 * Plays a power-down animation with the game paused: Play flashes the screen overlay, and the
 * fade's completion callback starts the animation. stop unpauses, fades the overlay out, notifies
 * PlayerManager and then runs the action given to Play.
 */
using UnityEngine;

public class PowerdownAnimationScript : MonoBehaviour
{
    protected Animation anim;

    private PlayerManager playerManager;

    private SpriteCameraFade camFade;
    private System.Action m_Action;
    public void Play(System.Action aAction)
    {
        camFade.SetScreenOverlayColor(Color.white);
        // The animation starts only when this half-white fade completes, through the callback into
        // launchAnim.
        camFade.StartFade(new Color(1, 1, 1, 0.5f), 0.05f, () => {launchAnim();  });

        m_Action = aAction;
   }
	
	public void stop ()
    {
        if (anim != null) {
            anim.Stop();
        }
        gameObject.SetActive(false);
        // Unpausing and notifying the end come before the stored callback, so the action runs with
        // the game already resumed.
        playerManager.offPause();

        camFade.SetScreenOverlayColor(Color.white);
        camFade.StartFade(new Color(1, 1, 1, 0), 0.1f);
        playerManager.notifyEndAnimation();

        if (m_Action != null)
        {
            m_Action();
        }
    }

    private void Awake ()
    {
        anim = GetComponent<Animation>();
        playerManager = GameObject.Find("SceneManager").GetComponent<PlayerManager>();

        if(camFade == null)
            camFade = GameObject.Find("FadePixelFlash").GetComponent<SpriteCameraFade>();
    }
    private void launchAnim()
    {
        SoundManager.instance.play(58);
        camFade.StartFade(new Color(1,1,1,0), 0.05f);
        // The game is paused here and stays paused until stop calls offPause.
        playerManager.onPause(false);
        StartCoroutine(AnimationExtension.Play(anim, anim.clip.name, false, null));
    }

    public void flash()
    {
        SpriteCameraFade camFade = GameObject.Find("FadePixelFlash").GetComponent<SpriteCameraFade>();
        camFade.SetScreenOverlayColor(Color.white);
        camFade.StartFade(new Color(1, 1, 1, 0), 0.1f);
    }
}
