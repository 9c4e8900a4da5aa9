using UnityEngine;
using System.Collections;

/// <summary>
/// Makes the tutorial's blocked opponent fire at the learner at a steady rate, without going
/// through its controls, so the learner can practise shielding and countering.
/// </summary>
public class TutorialShootingScript : MonoBehaviour {
	public float m_timeBetweenShots = 1.5f;

	private PlayerControlScript m_player;
	private PlayerSpriteHandler m_spriteHandler;
	private PlayerManager m_playerManager;

	void Awake () {
		m_player = GetComponent<PlayerControlScript> ();
		m_playerManager = FindObjectOfType<PlayerManager> ();
		m_spriteHandler = GetComponent<PlayerSpriteHandler> ();
	}

	public void startShooting () {
		StopCoroutine ("cr_shoot");
		StartCoroutine ("cr_shoot");
	}

	public void stopShooting () {
		StopCoroutine ("cr_shoot");
	}

	/// <summary>
	/// Each shot turns toward player 0 and plays the fire animation, which fires the shotgun; a
	/// shot is skipped while the previous one is still reloading.
	/// </summary>
	IEnumerator cr_shoot () {
		while (true) {
			yield return new WaitForSeconds (m_timeBetweenShots);

			if (m_player.readyToFire) {
				PlayerControlScript target = m_playerManager.getPlayer (0);
				m_player.setPlayerDirection (target.transform.position.x < transform.position.x ? -1 : 1);
				m_player.readyToFire = false;
				m_spriteHandler.PlayShootAnimation ();
			}
		}
	}
}
