/*
 * Spends the full gauge and drops a series of pooled explosions at random points of the game zone,
 * each at least securityDistance from the player. Awake precomputes the pauses between explosions.
 * A coroutine started by name spawns each explosion, credits it to the player and then waits;
 * stopSuperPower stops that coroutine by the same name.
 */
using System;
using System.Collections;
using UnityEngine;

public class SuperEvilTwinHandler : SuperHandler
{
    private int explosionCount = 18 ;
    private int nbScories = 0 ;
    public float securityDistance = 5;
    private GameZoneManager gameZoneManager ;
    private float[] waitTimes ;

    void Awake()
    {
        gameZoneManager = UnityEngine.Object.FindObjectOfType<GameZoneManager>();
        generateWaitTimes();
    }

    private void generateWaitTimes()
    {
        // Holds one pause per gap between explosions, so explosionCount - 1 entries. With 18
        // explosions the threshold is 18*2/3 - 1 = 11. Indices 0–10 then wait 0.2 s, index 11
        // waits 0.4 s and indices 12–16 wait 0.08 s.
        waitTimes = new float[explosionCount - 1];
        int unslowTreshold = (explosionCount*2 / 3) -1 ;
        for (int i = 0; i < waitTimes.Length; i++)
        {
            if (i < unslowTreshold)
            {
                waitTimes[i] = 0.2f;
            }
            if (i == unslowTreshold)
            {
                waitTimes[i] = 0.4f;
            }
            if (i > unslowTreshold)
            {
                waitTimes[i] = 0.08f;
            }

        }
    }

    public override void startSuperPower()
    {
        playerControlScript.superGaugeManager.spendGauge(100);
        StartCoroutine("generateExplosions");
    }

    IEnumerator generateExplosions()
    {
        for (int i = 0; i < explosionCount; i++)
        {
            Vector3 randomPosition = Vector3.zero;
            // Keeps sampling until the point lies at least securityDistance from the player's
            // position.
            do
            {
                randomPosition = gameZoneManager.generateRandomPoint(gameObject.transform.position.z);
            } while (Vector3.Distance(randomPosition, transform.position) < securityDistance);
            GameObject explosionClone = PoolManager.instance.InstantiatePooled("Explosion", randomPosition, Quaternion.identity, null);
            explosionClone.GetComponentInChildren<ExplosiveWeaponScript>().origin = playerControlScript;
            ExplosionScript explosion = explosionClone.GetComponent<ExplosionScript>();
            explosion.SetSubtype(ExplosiveSubType.EVILTWIN_SUPER);
			explosion.setNbScories(nbScories) ;
			explosion.setOrigin(playerControlScript);
            explosion.explode();

            // There is no wait after the last explosion, which is why waitTimes has one fewer
            // entry than there are explosions.
            if (i < explosionCount - 1)
                yield return new WaitForSeconds(waitTimes[i]);
        }
    }

    public override void stopSuperPower()
    {
        base.stopSuperPower();
        StopCoroutine("generateExplosions");
    }

	public override int processHitOnSuperLevel2 (int aDamage, WeaponScript aSource)
	{
		return aDamage ;
	}
}
