using UnityEngine;
using System.Collections;

/// <summary>
/// Writes a text into its text mesh one letter at a time. OnStart fires when an effect begins and
/// OnStop once the whole text shows, whether it was written out or skipped.
/// </summary>
public class TypewriterText : MonoBehaviour {
	public tk2dTextMesh m_text;
	public bool m_playing;

	public float m_timeBetweenLetters = 0.02f;

	private string m_fullText = string.Empty;
	private int m_shown;
	private bool m_paused;

	public event System.Action OnStart;
	public event System.Action OnStop;

	void Awake () {
		if (m_text == null) {
			m_text = GetComponent<tk2dTextMesh> ();
		}
	}

	/// <summary>
	/// The letters before a_startIndex show at once; the rest are written one by one.
	/// </summary>
	public void LaunchEffect (string a_text, int a_startIndex) {
		StopCoroutine ("cr_write");
		m_fullText = a_text == null ? string.Empty : a_text;
		m_shown = Mathf.Clamp (a_startIndex, 0, m_fullText.Length);
		m_playing = true;
		setText (m_fullText.Substring (0, m_shown));

		if (OnStart != null) {
			OnStart ();
		}

		StartCoroutine ("cr_write");
	}

	IEnumerator cr_write () {
		while (m_shown < m_fullText.Length) {
			// Scaled by timeScale, as the game's own waits are, so a line still types while a match
			// is paused for its closing dialog.
			yield return new WaitForSeconds (m_timeBetweenLetters * Time.timeScale);

			while (m_paused) {
				yield return null;
			}

			m_shown++;
			setText (m_fullText.Substring (0, m_shown));
		}

		stop ();
	}

	/// <summary>
	/// Shows a_text at once, ending any effect without firing OnStop.
	/// </summary>
	public void UpdateText (string a_text) {
		StopCoroutine ("cr_write");
		m_playing = false;
		m_fullText = a_text == null ? string.Empty : a_text;
		m_shown = m_fullText.Length;
		setText (m_fullText);
	}

	/// <summary>
	/// Shows the rest of the text being written. Does nothing when no effect is playing.
	/// </summary>
	public void Skip () {
		if (!m_playing) {
			return;
		}

		StopCoroutine ("cr_write");
		m_shown = m_fullText.Length;
		setText (m_fullText);
		stop ();
	}

	public void Pause () {
		m_paused = true;
	}

	public void Resume () {
		m_paused = false;
	}

	private void stop () {
		m_playing = false;

		if (OnStop != null) {
			OnStop ();
		}
	}

	private void setText (string a_text) {
		m_text.text = a_text;
		m_text.Commit ();
	}
}
