using UnityEngine;

public class BatMovementScript : MonoBehaviour {
	public PlayerControlScript m_Owner;

	public void StuckTo(PlayerControlScript a_player) {
		throw new System.NotImplementedException();
	}
}
