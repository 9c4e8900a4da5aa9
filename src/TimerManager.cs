using UnityEngine;

/// <summary>
/// The round's countdown. Once started it runs on game time, so a pause stops it, and the
/// TimerView shows the whole seconds left.
/// </summary>
public class TimerManager : MonoBehaviour {
	public event System.Action onCountdownDone;

	private bool m_activated;
	private bool m_running;
	private float m_timeLeft;
	private tk2dTextMesh m_text;

	void Awake() {
		// Found while the scene is shown: between rounds the view is hidden.
		GameObject view = GameObject.Find("tk2dGUICamera/TimerView");
		m_text = view != null ? view.GetComponentInChildren<tk2dTextMesh>() : null;
	}

	public void activate(bool a_active) {
		m_activated = a_active;
	}

	public bool isActivated() {
		return m_activated;
	}

	public void setCountDown(int a_seconds) {
		m_timeLeft = a_seconds;
		UpdateView();
	}

	public void startTimer() {
		m_running = true;
	}

	public void stopTimer() {
		m_running = false;
	}

	void Update() {
		if (!m_running) {
			return;
		}
		m_timeLeft = Mathf.Max(0f, m_timeLeft - Time.deltaTime);
		UpdateView();
		if (m_timeLeft <= 0f) {
			m_running = false;
			if (onCountdownDone != null) {
				onCountdownDone();
			}
		}
	}

	void UpdateView() {
		if (m_text != null) {
			m_text.text = Mathf.CeilToInt(m_timeLeft).ToString();
			m_text.Commit();
		}
	}
}
