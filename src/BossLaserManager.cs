/*
 * Runs the laser hazard in an endless coroutine. It turns all lasers and lights off and waits
 * until the match is in game. It then shows an alert with sound and lights for SIGNAL_LENGTH, and
 * activates and launches every BossLaser for LASER_TIME before looping. If a PlayerManager exists,
 * its OnDisplayWinner event restarts the cycle from the top.
 */
using UnityEngine;
using System.Collections;

public class BossLaserManager : MonoBehaviour
{
	private const float SIGNAL_LENGTH = 2.8f;
	private const float LASER_TIME = 8.0f;

	private GameObject[] m_Lasers;
	private BossLaserLight[] m_lights;
	private Transform m_tunnelAlert;
    

	void Start()
	{
		m_lights = FindObjectsOfType<BossLaserLight>();
		BossLaser[] lasers = FindObjectsOfType<BossLaser>();
		m_Lasers = new GameObject[lasers.Length];
		for (int i = 0; i < lasers.Length; ++i) 
			m_Lasers[i] = lasers[i].gameObject;
		StartCoroutine ("cr_wait");

		if (FindObjectOfType<PlayerManager> () != null) {
			FindObjectOfType<PlayerManager> ().OnDisplayWinner += reset;
		}
	}

	IEnumerator cr_wait()
	{
		while(true)
		{
            // The alert is also removed here, so a restart during the signal does not leave it
            // behind.
            if (m_tunnelAlert != null)
            {
                Destroy(m_tunnelAlert.gameObject);
            }
            foreach(GameObject g in m_Lasers)
			    g.GetComponent<BossLaser>().Deactivate();
			foreach(BossLaserLight l in m_lights)
				l.Activated = false;
		    // At least one full random 15–30 s wait always passes, and waiting repeats until the
		    // state is IN_GAME.
		    do {
                yield return new WaitForSeconds(Random.Range(15.0f, 30.0f));
            } while (FindObjectOfType<PlayerManager>().getCurrentState()!=ConstantDefs._MATCH_MAKING_STATES.IN_GAME);
            
            Transform point = GameObject.Find("CenterPoint").transform;
		    // The alert is spawned 48 units above CenterPoint and parented to it with zero local
		    // rotation.
		    m_tunnelAlert = ((GameObject)(Instantiate(Resources.Load("TunnelAlert"), point.position + Vector3.up* 48.0f, Quaternion.identity))).transform;
		    m_tunnelAlert.parent = point;
            m_tunnelAlert.localEulerAngles = Vector3.zero;
            m_tunnelAlert.GetComponentInChildren<AmbientSoundPlayer>().PlaySound();
            foreach (BossLaserLight l in m_lights)
				l.Activated = true;
			yield return new WaitForSeconds(SIGNAL_LENGTH);
			Destroy(m_tunnelAlert.gameObject);
			foreach(GameObject g in m_Lasers)
			{
				g.GetComponent<BossLaser>().Activate();
				g.GetComponent<BossLaser>().Launch(LASER_TIME);
			}
			yield return new WaitForSeconds(LASER_TIME);
		}
	}

	private void reset(){
		// Stopping by name works because the coroutine was started by name.
		StopCoroutine ("cr_wait");
		StartCoroutine ("cr_wait");
	}
}
