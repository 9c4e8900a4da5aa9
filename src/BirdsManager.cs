using UnityEngine;

public class BirdsManager : MonoBehaviour {
	public void generateBird(bool a_flag) {
		throw new System.NotImplementedException();
	}
}
