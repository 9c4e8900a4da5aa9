/*
 * Plays a sound on start, and on shake plays another sound and gives a short camera shake. On stop
 * it tells the PlayerManager the timeout has ended and removes itself.
 */
using UnityEngine;
using System.Collections;

public class TimeoutAnimationScript : MonoBehaviour {

	protected Animation anim;

	void Awake()
	{
		anim = GetComponent<Animation> ();
	}

	void Start () 
	{
		SoundManager.instance.play (9);
	}

	public void stop()
	{
		anim.Stop();
		GameObject.Find("SceneManager").GetComponent<PlayerManager>().endTimeOut();
		Destroy(this.gameObject);

	}

	public void shake()
	{
		SoundManager.instance.play (10);
		StartCoroutine(cr_shake());
	}


	public IEnumerator cr_shake()
	{
		// Shakes for 0.3 seconds, then stops and restores the camera position.
		FindObjectOfType<ScrollingCameraShakingHandler> ().shake (0.3f, 0.08f, true);
		
		yield return new WaitForSeconds(0.3f);

		FindObjectOfType<ScrollingCameraShakingHandler> ().stopShake ();
	}
}
