/*
 * Drives the versus animation: Play starts it, and Shake plays a sound and shakes the assigned
 * camera if there is one. stop halts the animation and launches the game through the character
 * select manager.
 */
using UnityEngine;

public class VSAnimationScript : MonoBehaviour {

	public FixedCameraShakingHandler m_camera;
	protected Animation anim;
	private CharacterSelectManager manager;
	private SoundManager soundManager;

	void Awake()
	{
		anim = GetComponent<Animation> ();
		manager = GameObject.Find ("SceneManager").GetComponent<CharacterSelectManager> ();
		soundManager = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
	}

	public void Play()
	{
		anim.Play ("VSAnimation");
	}

	public void Shake()
	{
		if (m_camera)
		{
			soundManager.play(0);
			m_camera.shake();
		}
	}

	public void stop()
	{
		anim.Stop();
		manager.launchGame();
	}

}
