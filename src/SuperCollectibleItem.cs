/*
 * Refills the super gauge. If the touching object's root player is alive and no level-2 super is
 * running, it reloads the gauge by lifePoints, shows a popup at HUD height and returns to the
 * pool.
 */
using UnityEngine;

public class SuperCollectibleItem : CollectableItemScript
{
	public Transform prefabLifeDrop;
    /// <summary>
    /// Static, so all instances share one value and Unity does not serialize it per object.
    /// </summary>
    [HideInInspector]public static int lifePoints = 25;
    public Color textColor;
	
	public override bool pickup(Collider2D collision)
	{
		bool processed = false;
        // transform.root is used here, so the PlayerControlScript must sit on the root object.
        PlayerControlScript playerControlScript = collision.gameObject.transform.root.gameObject.GetComponent<PlayerControlScript>();

		if (playerControlScript)
		{
			ShootablePlayerScript shootableScript = playerControlScript.GetComponent<ShootablePlayerScript>();
            SuperHandler superHandler = playerControlScript.GetComponent<SuperHandler>();
            if (!shootableScript.isDead() && !superHandler.isSuperLevel2Processing())
			{
				processed = true;
				
                // The reload result is cast to int, which drops any fraction.
                int regen = (int)playerControlScript.superGaugeManager.reloadGauge(lifePoints);
                GameObject go = PoolManager.instance.InstantiatePooled("LifeDrop", playerControlScript.transform.position + playerControlScript.transform.FindChild("HUD").localPosition.y * Vector3.up, Quaternion.identity, playerControlScript.transform);

                // "FULL SP" shows only when the gauge is full after the reload; a partial gain
                // shows its amount.
                go.GetComponent<AnimatedTextScript>().Play(playerControlScript.superGaugeManager.isFull() ? "FULL SP" : "+" + regen, ConstantDefs.COLOR_SUPER_POPUP);
                
                PoolManager.instance.DestroyPooled(this.gameObject);
			}
		}

        return processed;
	}
}
