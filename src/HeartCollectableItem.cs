/*
 * A health pickup. When a player who is not dead, dying or shot touches it, it restores up to
 * lifePoints health, shows a green floating text above the player's HUD and returns itself to the
 * pool; otherwise it returns false and stays in place.
 */
using UnityEngine;

public class HeartCollectableItem : CollectableItemScript
{
	public int lifePoints = 25;
	
	public override bool pickup(Collider2D collision)
	{
		bool processed = false;
		PlayerControlScript playerControlScript = collision.gameObject.GetComponentInParent<PlayerControlScript>();
		if (playerControlScript)
		{
			ShootablePlayerScript shootableScript = playerControlScript.GetComponent<ShootablePlayerScript>();
			if (!shootableScript.isDead() && !shootableScript.isDying() && !shootableScript.isShot())
			{
				processed = true;
				// RegainHealth returns the amount actually restored, and that amount picks the
				// popup text below.
				int regen = playerControlScript.RegainHealth(lifePoints);
				// The popup sits 4 units above the HUD child's local height and is parented to the
				// player, so it moves with them.
				GameObject go = PoolManager.instance.InstantiatePooled("LifeDrop", playerControlScript.transform.position + (playerControlScript.transform.FindChild("HUD").localPosition.y + 4) * Vector3.up, Quaternion.identity, playerControlScript.transform);
				// Text is "FULL HP" when less than lifePoints was regained or the gauge is full;
				// otherwise it is the gain, for example "+25" with the default.
				go.GetComponent<AnimatedTextScript> ().Play (regen < lifePoints || playerControlScript.lifeGaugeManager.isFull () ? "FULL HP" : "+" + regen, Color.green);
				PoolManager.instance.DestroyPooled (this.gameObject);
			}
		}

		return processed;
	}
}
