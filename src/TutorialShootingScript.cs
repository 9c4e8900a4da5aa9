using UnityEngine;

public class TutorialShootingScript : MonoBehaviour {
	public void startShooting() {
		throw new System.NotImplementedException();
	}

	public void stopShooting() {
		throw new System.NotImplementedException();
	}
}
