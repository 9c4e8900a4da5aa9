/*
 * Drives a room's door and wall. The door animation plays only while no player is inside. Making
 * the main collider solid or a trigger also fades the wall sprite in or out. Player presence is
 * tracked from trigger callbacks for objects tagged "Player".
 */
using UnityEngine;
using System.Collections;

public class LabroomHandler : MonoBehaviour {

	private BoxCollider mainCollider;
	private tk2dSpriteAnimator labDoorSprite;
	private tk2dSprite wallSprite;
	private bool playerInside = false;
	public float wallFadeTime = 0.5f;


	// Use this for initialization
	void Start () {
		mainCollider = GetComponent<BoxCollider>();
		labDoorSprite = transform.FindChild("LabDoor").GetComponent<tk2dSpriteAnimator>();
		wallSprite = transform.FindChild("Wall").GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void openDoor(){
		if(!playerInside)
			labDoorSprite.Play("Door_opening");
	}

	public void closeDoor(){
		if(!playerInside)
			labDoorSprite.Play("Door_closing");
	}

	public void activateMainCollider(){
		// A solid collider and a visible wall are restored only when no player is inside;
		// deactivating has no such check.
		if(!playerInside){
			mainCollider.isTrigger = false;
			StartCoroutine(fadeWall(true));
		}
	}

	public void deactivateMainCollider(){
		StartCoroutine(fadeWall(false));
		mainCollider.isTrigger = true;
	}

	void OnTriggerEnter(Collider collision) 
	{
		if (collision.gameObject.CompareTag("Player"))
		{
			playerInside = true;
		}
	}
	
	
	/// <summary>
	/// Stay sets the flag again on each physics step, so it stays true while the player remains in
	/// the trigger.
	/// </summary>
	void OnTriggerStay(Collider collision) {
		if (collision.gameObject.CompareTag("Player"))
		{
			playerInside = true;
		}
		
	}
	
	
	void OnTriggerExit(Collider collision) {
		if (collision.gameObject.CompareTag("Player"))
		{
			playerInside = false;
		}
		
	}


	private IEnumerator fadeWall(bool appear)
	{
		float startTime = Time.time;
		Color col = Color.clear;
		// Alpha rises linearly with elapsed time: with wallFadeTime 0.5, after 0.25 s alpha is
		// 0.5; when fading out it is 1 minus that.
		while(Time.time - startTime < wallFadeTime)
		{
			col = wallSprite.color;
			col.a = (Time.time-startTime) / wallFadeTime;
			if(!appear)
				col.a = 1 - col.a;

			wallSprite.color = col;
			yield return new WaitForEndOfFrame();
		}
		
		// The loop ends before reaching the full value, so the final alpha is set exactly here.
		col.a = appear ? 1 : 0 ;
		wallSprite.color = col;
	}
}
