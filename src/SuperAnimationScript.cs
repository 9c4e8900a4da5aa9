/*
 * Plays the "super" animation with the game paused: Play flashes the screen overlay, starts the
 * ray generator and the animation at once, and vibrates the controllers. stop undoes each of
 * these: it stops vibration and rays, hides the object, unpauses, adjusts sounds, fades the
 * overlay out, notifies PlayerManager and finally runs the action given to Play.
 */
using UnityEngine;

public class SuperAnimationScript : MonoBehaviour
{
    protected Animation anim;
    protected tk2dTextMesh[] textMeshes;
    private PlayerManager playerManager;
    private SuperRayGenerator superRayGenerator;

    private SpriteCameraFade camFade;
    private System.Action m_Action;

    private SoundManager soundManager;

    public void Play(System.Action aAction)
    {
        camFade.SetScreenOverlayColor(Color.white);
        camFade.StartFade(new Color(1, 1, 1, 0.5f), 0.05f);
        // Unlike the power-down animation, this one starts at once and does not wait for the
        // overlay fade.
        launchAnim();
        m_Action = aAction;
        playerManager.VibrateAll(ConstantDefs.VIB_SUPER_INTENSITY, ConstantDefs.VIB_SUPER_TIME);
    }

    public void stop()
    {
        if (anim != null)
        {
            anim.Stop();
        }
        playerManager.StopVibrationAll();
        superRayGenerator.stopGenerator();
        gameObject.SetActive(false);
        playerManager.offPause();

        // Sound 0 is played while sounds 25, 12 and 18 are stopped, so none of those keep running
        // after the animation.
        soundManager.play(0);
        soundManager.stop(25);
        soundManager.stop(12);
        soundManager.stop(18);

        camFade.SetScreenOverlayColor(Color.white);
        camFade.StartFade(new Color(1, 1, 1, 0), 0.1f);
        playerManager.notifyEndAnimation();

        if (m_Action != null)
        {
            // Runs last, after the game has been unpaused and PlayerManager notified.
            m_Action();
        }
    }

    private void Awake()
    {
        soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        anim = GetComponent<Animation>();
        playerManager = GameObject.Find("SceneManager").GetComponent<PlayerManager>();
        // Needs a SuperRayGenerator among the children, or Play and stop throw.
        superRayGenerator = GetComponentInChildren<SuperRayGenerator>();

        if (camFade == null)
            camFade = GameObject.Find("FadePixelFlash").GetComponent<SpriteCameraFade>();
    }
    private void launchAnim()
    {
        camFade.StartFade(new Color(1, 1, 1, 0), 0.05f);
        superRayGenerator.startGenerator();
        playerManager.onPause(false);
        // The clip is played by the fixed name "SuperAnimation", so the Animation component must
        // contain a clip with that name.
        StartCoroutine(AnimationExtension.Play(anim, "SuperAnimation", false, null));

    }
}
