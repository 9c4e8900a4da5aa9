/*
 * A one-shot power-down that scatters mines. Perform runs eight generations. Each picks a random
 * game-zone point, spawns an "Apparition" effect there and flings one or two pooled mines outward.
 * The power-down then ends at once, so unperform and the automatic stop have nothing to do.
 */
using UnityEngine;

public class PowerDownMineField : PowerDownGeneric
{
	private int nbGenerations = 8;
	private int nbMinesPerGeneration = 2;

	protected override void performPowerdown()
	{
		for (int i = 0; i < nbGenerations; i++) 
		{
			generate ();
		}

		gameManager.endPowerDown();
	}
	
	protected override void unperformPowerdown()
	{
	}

	public override void stopPowerdownAutomatic()
	{
	}

	void generate()
	{
		GameZoneManager gameZoneManager = GameObject.Find ("GameZoneManager").GetComponent<GameZoneManager> ();

        Vector3 point = gameZoneManager.generateRandomPoint(-2.1f);

		PoolManager.instance.InstantiatePooled("Apparition", point, Quaternion.identity);

		float masterRot = Random.Range (-180f, 180f);

		// The integer upper bound is exclusive, so this yields 1..nbMinesPerGeneration, that is 1
		// or 2.
		int nbMines = Random.Range (1, nbMinesPerGeneration + 1);
		for (int i = 0; i < nbMines; i++) {
			Transform mine = PoolManager.instance.InstantiatePooled ("Mine", point, Quaternion.identity).transform;
			Rigidbody2D rb = mine.GetComponent<Rigidbody2D>();
			
			// Mines from one generation fly within a 90° arc starting at a shared random base
			// angle.
			Quaternion rot = Quaternion.AngleAxis(masterRot + Random.Range (0f, 90f), Vector3.forward);
			// Speed is (15..19) × 20, so 300 to 380 units per second.
			rb.velocity = rot * Vector3.up * (Random.Range(0f, 4f) + 15f) * 20f;
			
			Vector3 targetRot = mine.eulerAngles;
			// Vector3.Angle is unsigned (0..180), and that angle is added to the mine's current z
			// rotation.
			targetRot.z += Vector3.Angle(Vector3.up, rb.velocity);
			mine.eulerAngles = targetRot;
		}
	}
}
