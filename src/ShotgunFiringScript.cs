using UnityEngine;

public class ShotgunFiringScript : MonoBehaviour {
	public int count;
	public bool m_superShot;
}
