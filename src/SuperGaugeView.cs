using UnityEngine;

/// <summary>
/// A super gauge bar: the "ClippedBarSprite" child is clipped to the gauge ratio. Used on the
/// fighter's HUD and on its presenter.
/// </summary>
public class SuperGaugeView : GaugeView {
	private tk2dClippedSprite m_bar;

	void Awake() {
		m_bar = transform.FindChild("ClippedBarSprite").GetComponent<tk2dClippedSprite>();
	}

	public override void updateView() {
		m_bar.ClipRect = new Rect(0f, 0f, gaugeController.getGaugeRatio(), 1f);
	}

	public void Show() {
		m_bar.gameObject.SetActive(true);
	}

	public void Hide() {
		m_bar.gameObject.SetActive(false);
	}
}
