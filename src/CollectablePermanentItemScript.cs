using UnityEngine;

/* Description:
 * Class for the collectables in the map that are for APP, SEE, JOY... the callback is the pickup function
 */
public class CollectablePermanentItemScript : CollectableItemScript {

	// this need to be here to be linked in editor
	public Transform prefabItem;

	#region CollectableItem callback

	/* Description:
	 * Pickup a rule item like an APP, SEE or JOY
	 */
	public override bool pickup(Collider2D collision) {

		// Grants a rule item. A player already picking up a permanent item can only take more of
		// the same one.
		bool pickedUp = false;
		PlayerControlScript playerScript = collision.gameObject.GetComponentInParent<PlayerControlScript>();
		if (playerScript && playerScript.isDead() == false && playerScript.isDying() == false) {
			if (!playerScript.m_PickingUpPermanentItem || playerScript.hasItemAttached(prefabItem.name)) {
				// Grants count units of the item, then returns this pickup to the pool.
				playerScript.attachItem(prefabItem, count);
				GameObject itemFeedbackObject = PoolManager.instance.InstantiatePooled("ItemFeedback", transform.position + Vector3.back * 0.2f, Quaternion.identity, null);
				ItemFeedbackScript itemFeedbackScript = itemFeedbackObject.GetComponent<ItemFeedbackScript>();
	            itemFeedbackScript.feedbackOnpickup(GetComponent<tk2dSprite>().spriteId, playerScript);
				PoolManager.instance.DestroyPooled(gameObject);
				pickedUp = true;
			}
		}
		return pickedUp;
	}
	#endregion
}
