/*
 * Super mode that grows the player to bigSize, saves skills and raises Range, Damage and Melee to
 * 3, enlarges the shotgun particles, and adds a spark effect and trail while superLevel2Processing
 * is set. endSuperPower undoes all of this; stopSuperPowerGraduate, called when super level 2 runs
 * out, also blinks and shrinks back over 0.5 s, while stopSuperPower cancels any pending graduate
 * call and resets size at once.
 */
using UnityEngine;

public class SuperBrutoHandler : SuperHandler {
		public float bigSize = 1.6f;
		private SkillsHandler skillsHandler;
		
		private ParticleSystem shotgun;
		private float savedStartSize;

		
		protected override void Start () {
				base.Start ();

				skillsHandler = GetComponent<SkillsHandler> ();

				shotgun = transform.FindChild("Sprite/Shotgun").GetComponentInChildren<ParticleSystem> ();
				savedStartSize = shotgun.startSize;
		}
		
		public override void startSuperPower() {
			playerSpriteHandler.blink(0.5f);
			playerSpriteHandler.setSize(bigSize, 0.5f);
			skillsHandler.saveSkills();
			skillsHandler.powerUpToAmount(new string[] { "Range", "Damage", "Melee"}, new float[] { 3,3,3 });
			
			// Captured before the multiply so endSuperPower restores the original size.
			savedStartSize = shotgun.startSize;
			shotgun.startSize *= bigSize;
		
			superLevel2Processing = true;
			// Spark is placed 1 unit below the player, 0.1 forward on z, and parented so it
			// follows.
			superSpark = ((GameObject)Instantiate (superInvincibilitySparksPrefab, transform.position  + Vector3.down * 1f  + Vector3.back * -0.1f , Quaternion.identity)).transform;
			ParticleSystem ps = superSpark.GetComponent<ParticleSystem>();
			ps.startSize *= 2;
			superSpark.parent = transform;

			playerSpriteHandler.showTrail();
		}

	private void endSuperPower() {
		superLevel2Processing = false;
		if (superSpark && superSpark.gameObject) {
				Destroy(superSpark.gameObject);
		}
		shotgun.startSize = savedStartSize;
		skillsHandler.revertSavedSkills();

		playerSpriteHandler.hideTrail();
		flash();
		base.stopSuperPower();
	}

	public	void	stopSuperPowerGraduate()
	{
			endSuperPower ();

			playerSpriteHandler.blink(0.5f);
			playerSpriteHandler.setSize(1, 0.5f);
	}
		
		public override void stopSuperPower() {
			playerSpriteHandler.hideTrail();
			CancelInvoke("stopSuperPowerGraduate");
			endSuperPower();
				
			playerSpriteHandler.setSize(1);
		}

		public override int processHitOnSuperLevel2(int aDamage, WeaponScript aSource)
		{
				// Scales damage by 1.5 and rounds: 10 becomes 15.
				return Mathf.RoundToInt( aDamage * 1.5f );
		}

	protected override void processSuperLevel2Out()
	{
			base.processSuperLevel2Out ();
			stopSuperPowerGraduate ();
	}
}
