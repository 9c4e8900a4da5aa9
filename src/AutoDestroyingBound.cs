using UnityEngine;

/// <summary>
/// Kill zone at the edge of a stage: a fighter entering it takes a lethal hit through invincibility
/// and shield; any other body is removed, crates through their own destroy path so the generator
/// and listeners are told, pooled objects back to the pool.
/// </summary>
public class AutoDestroyingBound : WeaponScript
{
	void OnTriggerEnter2D(Collider2D collider)
	{
		PlayerControlScript player = collider.transform.GetComponentInParent<PlayerControlScript>();
		if (player != null)
		{
			if (player.GetComponent<SuperHandler>().isSuperOn())
			{
				player.GetComponent<SuperHandler>().stopSuperPower();
			}
			player.GetComponent<ShootablePlayerScript>().removeInviciblity();
			player.GetComponent<ShootablePlayerScript>().hit(this, transform.position, player.transform.position, true, true);
		}
		else
		{
			// Only bodies are removed, so static scenery touching the zone stays.
			Rigidbody2D body = collider.transform.GetComponentInParent<Rigidbody2D>();
			if (body != null)
			{
				if (body.CompareTag("Crate"))
				{
					body.GetComponent<ShootableCrateScript>().destroyCrateAndNotifies();
				}
				else if (!PoolManager.instance.DestroyPooled(body.gameObject))
				{
					Destroy(body.gameObject);
				}
			}
		}
	}

	public override int getDamage(Vector3 aPosition)
	{
		return 100;
	}

	public override float getShotDuration(Vector3 aPosition)
	{
		return 0.1f;
	}

	public override Vector3 getImpactForce(Rigidbody2D aBody, Vector3 aPosition)
	{
		return Vector3.up * 400;
	}
}
