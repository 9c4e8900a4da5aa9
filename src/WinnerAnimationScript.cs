/*
 * Runs the winner animation; pause then shakes the camera, hides the victory view and ends the
 * round.
 */
using UnityEngine;
using System.Collections;

public class WinnerAnimationScript : MonoBehaviour {
	
	protected Animation anim;
	private PlayerManager playerManager;
	private SpriteCameraFade camFade;
	
	void Awake()
	{
		anim = GetComponent<Animation> ();
		playerManager = GameObject.Find ("SceneManager").GetComponent<PlayerManager> ();
		camFade = GameObject.Find ("tk2dGUICamera/FadePixelBlack").GetComponent<SpriteCameraFade> ();
	}

	void Start()
	{
		// Unpauses the game before the animation plays.
		playerManager.onPause (false);
		StartCoroutine (AnimationExtension.Play (anim, "WinnerAnimation", false, null));

		SoundManager.instance.play (9);
	}
	

	public void pause()
	{
		SoundManager.instance.play (10);
		StartCoroutine(cr_pause());
	}

	public IEnumerator cr_pause()
	{
		FindObjectOfType<ScrollingCameraShakingHandler> ().shake (0.12f, 30000f, true);
		// Shakes for 15 frames, then waits 35 more before hiding the victory view.
		for (int i = 0; i < 15; i++) 
		{
			yield return new WaitForEndOfFrame();
		}
		
		FindObjectOfType<ScrollingCameraShakingHandler> ().stopShake ();
		
		for (int i = 0; i < 35; i++) 
		{
			yield return new WaitForEndOfFrame();
		}

		playerManager.m_winnerVictoryView.HideVictory ();

		// Goes to the end dialog in the tutorial, or once the winner's victory count reaches
		// nbVictory; otherwise the match continues through processEndGame.
		if (playerManager.GetType() == typeof(PlayerManagerTutorial) ||
		    (playerManager.winnerPlayer != -1 && playerManager.GetVictoryCountForWinner () == playerManager.nbVictory))
		{
			playerManager.LaunchEndDialog();
		}
		else
		{
			playerManager.processEndGame();
		}
		
		Destroy(this.gameObject, 0.000002f);
	}

	protected void fadeIn()
	{
		// Fades the overlay to transparent over Time.timeScale real seconds. endAnim then starts
		// the game and fades to transparent again.
		camFade.StartFade(new Color(0.0f, 0.0f, 0.0f, 0.0f), Time.timeScale, () => {
			endAnim();
		});
	}
	
	protected void endAnim()
	{
		playerManager.startGame ();
		camFade.StartFade(new Color(0.0f, 0.0f, 0.0f, 0.0f), Time.timeScale, null);
	}

}
