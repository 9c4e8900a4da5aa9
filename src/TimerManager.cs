using UnityEngine;

public class TimerManager : MonoBehaviour {
	public event System.Action onCountdownDone;

	public void activate(bool a_active) {
		throw new System.NotImplementedException();
	}

	public bool isActivated() {
		throw new System.NotImplementedException();
	}

	public void setCountDown(int a_seconds) {
		throw new System.NotImplementedException();
	}

	public void startTimer() {
		throw new System.NotImplementedException();
	}

	public void stopTimer() {
		throw new System.NotImplementedException();
	}
}
