using UnityEngine;

public class LifeGaugeSmallView : MonoBehaviour {
	public void Show() {
		throw new System.NotImplementedException();
	}

	public void Hide() {
		throw new System.NotImplementedException();
	}

	public void UpdateWhite(int a_value) {
		throw new System.NotImplementedException();
	}

	public void ResetWhite() {
		throw new System.NotImplementedException();
	}
}
