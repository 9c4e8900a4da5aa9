using UnityEngine;

public class AmbientSoundPlayer : MonoBehaviour {
	public void PlaySound() {
		throw new System.NotImplementedException();
	}
}
