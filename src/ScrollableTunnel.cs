/*
 * Shows a tunnel warning while the tunnel exists and blocks crate spawning for that whole time.
 * Start places a "TunnelAlert" prefab 48 units above CenterPoint, parents it there and plays its
 * sound. The alert goes away after 2.8 s or when the winner is shown, whichever happens first.
 * OnDestroy turns crate generation back on and unsubscribes from the winner event.
 */
using UnityEngine;

public class ScrollableTunnel : ScrollableElement {

	CrateGenerator crateGenerator;
	Transform m_Alert;

	void Start()
	{
		crateGenerator = FindObjectOfType<CrateGenerator>();
		Transform centerPoint = GameObject.Find("CenterPoint").transform;
		m_Alert = ((GameObject)Instantiate(Resources.Load("TunnelAlert"), 
						centerPoint.position + Vector3.up * 48, Quaternion.identity)).transform;
		m_Alert.parent = centerPoint;
		// Resetting the local rotation after parenting lines the alert up with CenterPoint
		// whatever rotation that point has.
		m_Alert.localEulerAngles = Vector3.zero;
		m_Alert.GetComponentInChildren<AmbientSoundPlayer>().PlaySound();
		crateGenerator.preventCrateGeneration = true;

		Invoke("destroyAlert", 2.8f);

		if (FindObjectOfType<PlayerManager>() != null)
		{
			FindObjectOfType<PlayerManager>().OnDisplayWinner += destroyAlert;
		}
	}

	void OnDestroy()
	{
		crateGenerator.preventCrateGeneration = false;

		if (FindObjectOfType<PlayerManager>() != null)
		{
			FindObjectOfType<PlayerManager>().OnDisplayWinner -= destroyAlert;
		}
	}

	void destroyAlert()
	{
		// If the winner event fires first, this cancels the pending 2.8 s call so destroyAlert
		// does not run a second time.
		CancelInvoke("destroyAlert");
		if (m_Alert != null)
		{
			Destroy(m_Alert.gameObject);
		}
	}

}
