/*
 * Super power that empties the user's gauge and spawns pooled enemies owned by the player. It
 * creates zombies thrown outward from several random points in the game zone, plus bats around the
 * player whose count grows with the remaining opponents. For the main player, it also records the
 * bat count in progression.
 */
using UnityEngine;

public class SuperZombieHandler : SuperHandler
{	
	private GameZoneManager gameZoneManager;
	
	private int zombieSpawnPoints = 6;
	private int zombiesPerSpawnPoint = 1;
	private int batExtraSpawns = 3;
	private float[] waitTimes;

	public override void startSuperPower ()
	{
		// Passes 100 as the amount, which empties a gauge whose maximum is 100.
		playerControlScript.superGaugeManager.spendGauge(100);
		//start zombies process
		for (int i = 0; i < zombieSpawnPoints; i++) {
			// One spawn point per call, six in total, each with its own apparition effect and
			// zombie group.
			generate();
		}
		
		//spawn bats
		int amount = FindObjectOfType<PlayerManager>().GetRemainingOpponentsExcept(playerControlScript.getPlayerNumber()) + batExtraSpawns;
		
		for (int i = 0; i < amount; i++) {
			// Each bat appears at a random offset within 16 units of the player.
			GameObject bat = PoolManager.instance.InstantiatePooled("Bat", transform.position + (Vector3)UnityEngine.Random.insideUnitCircle * 16, Quaternion.identity);
			// Owner is set so the bats are credited to this player.
			bat.GetComponent<BatMovementScript>().m_Owner = playerControlScript;
		}

		/////////TUTORIAL
		if(playerControlScript.IsMainPlayer())
		{
			ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALZOMBOTBATS,amount);

		}
	}

	void generate()
	{		
		Vector3 point = FindObjectOfType<GameZoneManager>().generateRandomPoint(-2.1f);		
		PoolManager.instance.InstantiatePooled("Apparition", point, Quaternion.identity);
		// One base angle per spawn point; each zombie adds 0–90 degrees, so a group fans out over
		// a quarter turn.
		float throwAngle = UnityEngine.Random.Range(-180f,180f);
		for (int i = 0; i < zombiesPerSpawnPoint; i++) {
			ZombieMovementScript zombieScript = PoolManager.instance.InstantiatePooled("Zombie", point, Quaternion.identity).GetComponent<ZombieMovementScript>();
			// Zombie contacts are attributed to this player.
			zombieScript.GetComponentInChildren<ZombieContactScript>().origin = playerControlScript;
			zombieScript.DontRise();
			Rigidbody2D zombieBody = zombieScript.GetComponent<Rigidbody2D>();
			Quaternion rotator = Quaternion.AngleAxis(throwAngle + UnityEngine.Random.Range(0f,90f), Vector3.forward);
			// Vector3.up rotated about z gives the direction. The speed is (15 to 19) × 20, so 300
			// to 380.
			zombieBody.velocity = rotator * Vector3.up * (UnityEngine.Random.Range(0f,4f) + 15) * 20;
		}
	}

	public override int processHitOnSuperLevel2 (int aDamage, WeaponScript aSource)
	{
		// Incoming damage passes through unchanged.
		return aDamage;
	}
}
