using UnityEngine;
using System.Collections;

/// <summary>
/// Pooled pickup feedback: the picked item's sprite rises above the player and fades out, then
/// goes back to the pool.
/// </summary>
public class ItemFeedbackScript : MonoBehaviour {
	public float m_Duration = 0.5f;
	public float m_Rise = 32f;

	private tk2dSprite m_sprite;

	void Awake() {
		m_sprite = GetComponent<tk2dSprite>();
	}

	public void feedbackOnpickup(int a_spriteId, PlayerControlScript a_player) {
		m_sprite.SetSprite(a_spriteId);
		m_sprite.color = Color.white;
		// Parented so the feedback follows the player.
		transform.SetParent(a_player.transform, true);
		StartCoroutine(cr_feedback());
	}

	IEnumerator cr_feedback() {
		Vector3 start = transform.localPosition;
		float startTime = Time.time;
		while (Time.time - startTime < m_Duration) {
			float t = (Time.time - startTime) / m_Duration;
			transform.localPosition = start + Vector3.up * m_Rise * t;
			m_sprite.color = new Color(1f, 1f, 1f, 1f - t);
			yield return null;
		}
		PoolManager.instance.DestroyPooled(gameObject);
	}
}
