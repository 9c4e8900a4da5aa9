using UnityEngine;
using System.Collections;

/// <summary>
/// A power-down added to the PlayerManager's object: startPowerdown performs it for the player who
/// picked it up, and it ends by itself after duration seconds of game time, which pausePowerDown
/// can hold back. stopPowerdown undoes it.
/// </summary>
public abstract class PowerDownGeneric : MonoBehaviour {
	protected PlayerControlScript player;
	protected PlayerManager gameManager;
	protected float duration = ConstantDefs.POWERDOWN_TIME;

	private Coroutine m_timer;
	private float m_pausedUntil;

	void Awake() {
		gameManager = GetComponent<PlayerManager>();
	}

	public void startPowerdown(PlayerControlScript a_player) {
		player = a_player;
		// Started first, so a power-down that ends itself while performing also stops it.
		m_timer = StartCoroutine(cr_countDown());
		performPowerdown();
	}

	public void stopPowerdown() {
		if (m_timer != null) {
			StopCoroutine(m_timer);
			m_timer = null;
		}
		unperformPowerdown();
	}

	/// <summary>
	/// Called when the duration runs out: the manager ends it and removes it.
	/// </summary>
	public virtual void stopPowerdownAutomatic() {
		gameManager.endPowerDown();
	}

	public virtual void pausePowerDown(float a_duration) {
		m_pausedUntil = Mathf.Max(m_pausedUntil, Time.time + a_duration);
	}

	/// <summary>
	/// duration is read on every frame, so performPowerdown may change it.
	/// </summary>
	IEnumerator cr_countDown() {
		float elapsed = 0f;
		while (elapsed < duration) {
			yield return null;
			if (Time.time >= m_pausedUntil) {
				elapsed += Time.deltaTime;
			}
		}
		m_timer = null;
		stopPowerdownAutomatic();
	}

	protected abstract void performPowerdown();

	protected abstract void unperformPowerdown();
}
