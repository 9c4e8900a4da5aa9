using UnityEngine;

public class ZombieAnchor : MonoBehaviour {
	public ZombieMovementScript m_zombie;

	public bool IsReady() {
		throw new System.NotImplementedException();
	}
}
