/*
 * Trigger area that shows a player's arrow while a reactive player who is not already in danger
 * stays inside, and hides it when the player leaves.
 */
using UnityEngine;

public class DangerZoneScript : MonoBehaviour
{
	private Object arrowPrefab;

	private void OnTriggerStay2D(Collider2D collider)
	{
		if (collider.transform.CompareTag("Player"))
		{
			PlayerControlScript componentInParent = collider.transform.GetComponentInParent<PlayerControlScript>();
			if (componentInParent != null && componentInParent.isReactive() && !componentInParent.m_InDanger)
			{
				componentInParent.ShowArrow();
			}
		}
	}

	private void OnTriggerExit2D(Collider2D collider)
	{
		if (collider.transform.CompareTag("Player"))
		{
			PlayerControlScript componentInParent = collider.transform.GetComponentInParent<PlayerControlScript>();
			if (componentInParent != null)
			{
				// Hiding happens on exit whatever the player's state.
				componentInParent.HideArrow();
			}
		}
	}
}
