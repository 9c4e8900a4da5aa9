/*
 * Pressure switch that counts the players and crates standing on it. The first arrival plays the
 * on animation and calls activate; the last one leaving plays the off animation. A crate destroyed
 * while on the switch counts as leaving through its destroy event. The base activate turns on
 * every laser found at Start and recalculates pathfinding, and subclasses replace activate with
 * their own effect.
 */
using UnityEngine;

public class SwitchHandler : ShootableScript {
	private LaserbeamWeaponScript[] lasers;
	/// <summary>
	/// Number of players and crates currently on the switch.
	/// </summary>
	private int countPushs = 0;
	private bool isPushed = false;	//To avoid being shooting full auto
	
	protected SoundManager soundManager;
	
	void Start () {
		soundManager = GameObject.Find ("SoundManager").GetComponent <SoundManager> ();
		lasers = FindObjectsOfType (typeof(LaserbeamWeaponScript)) as LaserbeamWeaponScript[];
	}
	
	void OnTriggerEnter2D(Collider2D collider) {		            
		if(collider.transform.CompareTag("Player") == true || collider.transform.CompareTag("Crate") == true) {
			if(collider.transform.CompareTag("Crate") == true){
				// Subscribing lets a crate destroyed on the switch release its push, since it may
				// never raise a trigger exit.
				collider.transform.GetComponent <ShootableCrateScript>().onDestroyCrate += crateDestroyed;
			}
			countPushs++;
			// Only the first body to arrive activates the switch; later arrivals only raise the
			// count.
			if(!isPushed){
				GetComponent <tk2dSpriteAnimator> ().Play ("Switch_on");
				isPushed = true;
				activate();
			}
		}
	}

	void crateDestroyed (ShootableCrateScript a_crate){
		// Unsubscribes before releasing so this crate's push is released once.
		a_crate.onDestroyCrate -= crateDestroyed;
		unPush ();
	}

	void OnTriggerExit2D(Collider2D collider) {
		if(collider.transform.CompareTag("Player") == true || collider.transform.CompareTag("Crate") == true) {
			if(collider.transform.CompareTag("Crate") == true){
				collider.transform.GetComponent <ShootableCrateScript>().onDestroyCrate -= crateDestroyed;
			}
			unPush ();
		}
	}

	void unPush(){
		countPushs--;
		// The switch turns off only when the count returns to zero: with a player and a crate on
		// it, it stays on until both have left.
		if(countPushs == 0 && isPushed){
			GetComponent <tk2dSpriteAnimator> ().Play ("Switch_off");
			isPushed = false;
		}
	}
	
	protected virtual void activate(){
		// Lasers are collected once in Start, so with none in the scene this plays no sound and
		// does not recalculate pathfinding.
		if(lasers != null	&& lasers.Length > 0){
						
			soundManager.play (SoundsDefs.obj_laser_switchactivation);
			foreach(LaserbeamWeaponScript laser in lasers) {
				laser.activate();
			}
			
			FindObjectOfType <PlayerManager>().RecalculatePathfinding();
		}
	}
	
	public override bool hit(WeaponScript aSource, Vector3 aSourcePosition, Vector3 impactPosition){
		bool isHit = false;
		
		if(IsAffectedBy(aSource)){
			isHit = true;
			GetComponent <tk2dSpriteAnimator> ().Play ("Switch_on&off");

			activate();
		}
		
		return isHit;
	}
	
	public override bool IsAffectedBy(WeaponScript a_source){
		return false;
	}
}
