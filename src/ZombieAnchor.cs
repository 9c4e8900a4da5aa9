using UnityEngine;

/// <summary>
/// Spawn point for ZombieManagerScript; zombies rise at its "GenerationPoint" child.
/// </summary>
public class ZombieAnchor : MonoBehaviour {
	public ZombieMovementScript m_zombie;

	public bool IsReady() {
		// Ready when it has no zombie or its zombie went back to the pool.
		return !m_zombie || !m_zombie.gameObject.activeInHierarchy;
	}
}
