/*
 * Spends 100 gauge and spawns pooled auto-rockets around the player, one per remaining opponent
 * plus rocketCountExtra, spread evenly by angle. For the main player, the rocket count is added to
 * a progression variable. Damage passed to processHitOnSuperLevel2 is returned unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class SuperBossHandler : SuperHandler {
		private int rocketCountExtra = 3; // that makes at least 4 rockets because we have at least 2 players by default

		public override void startSuperPower ()
		{
				playerControlScript.superGaugeManager.spendGauge(100);

				float angle = 0;
				List<Collider2D> parentColliders = new List<Collider2D>();

				int rocketCount = playerManager.GetRemainingOpponentsExcept(playerControlScript.getPlayerNumber()) + rocketCountExtra;

				for ( int i = 0; i < rocketCount; i++) {
						GameObject go = PoolManager.instance.InstantiatePooled("AutoRocket", transform.position, Quaternion.identity, null);
						RocketAutoScript rocket = go.GetComponent<RocketAutoScript> ();
						rocket.Initialize (playerControlScript, angle, true);
						parentColliders.Add (go.GetComponentInChildren<Collider2D>());
						// Rockets are spread evenly: 2 opponents give 5 rockets at 0, 72, 144, 216
						// and 288 degrees.
						angle += 360f / rocketCount;
				}

				if( playerControlScript.IsMainPlayer() ) {
						ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALSHEVILROCKETS, rocketCount );
				}

				// Every ordered pair is set to ignore collision, so the rockets never collide with
				// each other.
				foreach(Collider2D col1 in parentColliders)
				{
						foreach(Collider2D col2 in parentColliders)
						{
								if(col1 != col2)
								{
										Physics2D.IgnoreCollision(col1, col2);
								}
						}
				}
		}

		public override int processHitOnSuperLevel2(int aDamage, WeaponScript aSource)
		{
				return aDamage;
		}
}
