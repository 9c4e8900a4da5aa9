/*
 * On start, caches the owning player's control script and subscribes onExplosionDetected to the
 * scene PlayerManager's explosion event.
 */
using UnityEngine;

public class EvilExplosionSuperFiller : MonoBehaviour {

	private PlayerControlScript playerControl;
	
	// Use this for initialization
	void Start () {
		// Reads from the root, so this component can sit on any child of the player.
		playerControl = gameObject.transform.root.GetComponent<PlayerControlScript> ();

		if( GameObject.Find( "SceneManager" ).GetComponent<PlayerManager>( ) != null ) {
			GameObject.Find( "SceneManager" ).GetComponent<PlayerManager>( ).onExplosionOccured += onExplosionDetected;
		}
	}
	
	void onExplosionDetected (ExplosionScript explosion) {
		// Test hostile explosions
		if (!explosion.isCounter && explosion.origin != playerControl) {
			
		}
	}	
}
