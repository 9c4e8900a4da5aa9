/*
 * Moves a ray sprite along world x by a fixed amount each frame after launch sets its colour and
 * speed. The ray destroys itself once it has passed its parent's local origin.
 */
using UnityEngine;
using System.Collections;

public class SuperRayMovement : MonoBehaviour
{	
	tk2dSprite sprite;	
	
	float velocity;	

	public void launch (Color color, float x_speed, float scale)
	{
		// The sprite is looked up once and cached, so repeated launches reuse it.
		if (sprite == null) {
			sprite = GetComponent<tk2dSprite>();	
		}
		sprite.color = color;
		
		velocity = x_speed;
		
		StartCoroutine("updateMovement");
	}
	
	IEnumerator updateMovement ()
	{
		while (true) {
			// velocity is units per frame, not per second; negative values move left.
			transform.Translate(velocity, 0, 0, Space.World);
			// The ray is removed only after its local x is past zero by more than twice its local
			// x scale, so it has left fully.
			if (transform.localPosition.x + 2 * transform.localScale.x < 0) {
				Destroy(gameObject);
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	void OnDestroy ()
	{
		StopCoroutine("updateMovement");
	}
}
