/*
 * Weapon that hits what the player lands on during super level 2. Update watches collision flag 2;
 * on the frame it turns true while the player holds down and is alive, it vibrates, hits the
 * ShootableScript under the player at the contact point, plays sound 14 and shakes the camera.
 * Hits use fixed values: 40 damage, 0.4 s shot duration and no impact force. Without a
 * ScrollingManager object nothing happens.
 */
using UnityEngine;

public class SuperBrutoStomper : WeaponScript {
		public float defaultShakeIntensity = 0.30f;
		public float shakeDecay = 0.002f;
		
		private PlayerControlScript playerControlScript;
		private ScrollingCameraShakingHandler cameraShakerManager;
		private SuperHandler superHandler;
		
		private bool oldOnGround;
		
		public override void Awake() {
				base.Awake();
				playerControlScript = GetComponent<PlayerControlScript>();
				superHandler = GetComponent<SuperHandler>();
				cameraShakerManager = GameObject.Find("ScrollingManager") ? GameObject.Find("ScrollingManager").GetComponent<ScrollingCameraShakingHandler>() : null;
		}

		void Update() {
				if (cameraShakerManager) {
						bool onGround = playerControlScript.m_CollisionFlags [2];
						// onGround != oldOnGround limits this to the landing frame, so staying on
						// the ground hits only once.
						if (superHandler.isSuperLevel2Processing() && onGround && onGround != oldOnGround && !playerControlScript.isDead() && !playerControlScript.isDying() && playerControlScript.downKeyPressed()) {
								ShootableScript shootable = playerControlScript.m_CollisionObjects [2].GetComponentInParent<ShootableScript> ();
								
								playerControlScript.Vibrate (ConstantDefs.VIB_STOMP_INTENSITY, ConstantDefs.VIB_STOMP_TIME );
								
								if (shootable != null) {
										Vector3 contactPoint = playerControlScript.getCurrentContactPoint ().point;
										shootable.hit (this, contactPoint, contactPoint);
								}

								 if (soundManager == null) {
										soundManager = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
								}
								soundManager.play (14);
								

								cameraShakerManager.shake (0.3f, 0.04f, false);
						}
						// Updated only when a camera shaker exists.
						oldOnGround = onGround;
				}
		}
		
		public override int getDamage(Vector3 aPosition) {
				return 40;
		}
		
		public override float getShotDuration(Vector3 aPosition) {
				return 0.4f;
		}
		
		public override Vector3 getImpactForce(Rigidbody2D aBody, Vector3 aPosition) {
				return Vector3.zero;
		}
}
