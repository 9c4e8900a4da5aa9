using UnityEngine;

/**
 * A script that controls a cloud. Used to change color, add variety through
 * nprmal sized clouds, very large ones, etc., and hold its movement speed.
 */
public class CloudMovementScript : MonoBehaviour {
	private tk2dSprite sprite;

	/**
	 * Speed that this cloud should move across the screen (moves only on the x). Negative value
	 * moves left, positive one moves right.
	 */
	public float speed;
		
	/**
	 * Initialize the cloud with a specifc color and speed. This MUST be called for all clouds,
	 * as it randomly picks one of the sprites specified to be this cloud's new sprite.
	 * 
	 * @param	color	Colors to change the cloud to. We recommend a simple variation of gray
	 * 					for best results.
	 * @param	x_speed	Speed to travel on the x-axis.
	 * 
	 */
	public void Initialize(Color color, float x_speed){
		// change its color
		sprite.color = color;
		// Only stored here; this script never moves the cloud itself.
		speed = x_speed;

		// pick a random sprite from the list
		sprite.SetSprite(Random.Range(0, sprite.Collection.Count));
	}

	/**
	 * When the component is first added, grab the sprite.
	 */
	private void Awake(){
		// Cached here because Awake runs on Instantiate, before Initialize can be called; without
		// a tk2dSprite this stays null and Initialize throws.
		sprite = GetComponent<tk2dSprite>();
	}
}
