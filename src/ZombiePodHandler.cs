/*
 * Every 5 seconds from Start, spawns an apparition effect 0.2 lower on z than the child
 * "GenerationPoint", plus a new zombie at that point, both loaded from resources.
 */
using UnityEngine;

public class ZombiePodHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {

		InvokeRepeating ("generateZombie", 0f, 5);
	
	}
	
	void generateZombie() {
		Vector3 position = transform.FindChild ("GenerationPoint").position;
		GameObject apparition = (GameObject)GameObject.Instantiate (Resources.Load ("Apparition"), position + Vector3.back * 0.2f, Quaternion.identity);
		apparition.GetComponent<tk2dSpriteAnimator>().Play();

		GameObject zombieGo = (GameObject)GameObject.Instantiate (Resources.Load ("Zombie"), position, Quaternion.identity);
	}
}
