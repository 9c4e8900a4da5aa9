using UnityEngine;

public class ItemFeedbackScript : MonoBehaviour {
	public void feedbackOnpickup(int a_spriteId, PlayerControlScript a_player) {
		throw new System.NotImplementedException();
	}
}
