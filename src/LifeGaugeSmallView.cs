using UnityEngine;

/// <summary>
/// The small life bar over the fighter, on the object of its life GaugeController. The "Bar"
/// clipped sprite shows the life left; the "White" one shows, at the end of the bar, the damage
/// of a hit not yet taken (cleared when the gauge changes).
/// </summary>
public class LifeGaugeSmallView : MonoBehaviour {
	private GaugeController m_gauge;
	private tk2dClippedSprite m_bar;
	private tk2dClippedSprite m_white;
	private int m_whiteValue;
	private bool m_shown = true;

	void Awake() {
		m_gauge = GetComponent<GaugeController>();
		m_bar = transform.FindChild("Bar").GetComponent<tk2dClippedSprite>();
		m_white = transform.FindChild("White").GetComponent<tk2dClippedSprite>();
		m_gauge.onGaugeUpdate += onGaugeUpdate;
		updateView();
	}

	public void Show() {
		m_shown = true;
		updateView();
	}

	public void Hide() {
		m_shown = false;
		updateView();
	}

	public void UpdateWhite(int a_value) {
		m_whiteValue = a_value;
		updateView();
	}

	public void ResetWhite() {
		UpdateWhite(0);
	}

	private void onGaugeUpdate() {
		ResetWhite();
	}

	private void updateView() {
		float ratio = m_gauge.getGaugeRatio();
		float white = m_whiteValue / m_gauge.gauge_max;
		m_bar.ClipRect = new Rect(0f, 0f, ratio - white, 1f);
		m_white.ClipRect = new Rect(ratio - white, 0f, white, 1f);
		m_bar.gameObject.SetActive(m_shown);
		m_white.gameObject.SetActive(m_shown);
	}
}
