/*
 * A power-down pickup: any living player who touches it makes the game manager launch power-down
 * m_PowerdownId on them, and the pickup then returns to the pool.
 */
using UnityEngine;

public class PowerDownItemScript : CollectableItemScript
{
	public int m_PowerdownId;

	public override bool pickup(Collider2D collision)
	{
		bool processed = false;
		PlayerControlScript playerControlScript = collision.gameObject.GetComponentInParent<PlayerControlScript>();
        if (playerControlScript && !playerControlScript.isDead())
		{
			gameManager.launchPowerdown (playerControlScript, m_PowerdownId);
			PoolManager.instance.DestroyPooled(this.gameObject);
			processed = true;
		}

		return processed;
	}
}
