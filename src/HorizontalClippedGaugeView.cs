/*
 * Draws the gauge by narrowing a clipped sprite's clip-rect width to match the controller's ratio.
 * Each update restarts a coroutine that steps the width over several frames and then snaps it to
 * the exact ratio.
 */
using UnityEngine;
using System.Collections;

public class HorizontalClippedGaugeView : GaugeView {
	
	protected tk2dClippedSprite levelGaugeSprite;
	/// <summary>
	/// This rect is rewritten by updateGauge, so its width is always the width currently shown;
	/// defaultWidth keeps the starting value.
	/// </summary>
	protected Rect defaultClipRect;
	protected float defaultWidth;
	
	public int steps = 30;
	
	public override void updateView ()
	{
		// Splits the gap between the shown width and the target ratio into equal steps. From width
		// 1.0 to ratio 0.4 with 30 steps, each step is 0.02.
		float step = (defaultClipRect.width - gaugeController.getGaugeRatio())/steps;
		// Stopping by name before starting keeps only one animation running when updates arrive
		// quickly.
		StopCoroutine ("animateGauge");
		StartCoroutine ("animateGauge", step);
	}
	
	protected virtual void initializePrivateFields()
	{	
		levelGaugeSprite = transform.FindChild("ClippedBarSprite").GetComponent<tk2dClippedSprite>();
		defaultClipRect = levelGaugeSprite.ClipRect;
		defaultWidth = defaultClipRect.width;
	}
	
	void Awake()
	{	
		initializePrivateFields();
	}
	
	IEnumerator animateGauge (float step)
	{	
		for (int i = 0; i < steps; i++) {
			// Each call lowers the stored width, so the steps add up: 1.0, 0.98, 0.96 … 0.4 after
			// 30 frames. A negative step makes the bar grow instead.
			updateGauge(defaultClipRect.width - step);
			yield return new WaitForEndOfFrame();
		}
		// The final snap removes any rounding left by the steps.
		updateGauge(gaugeController.getGaugeRatio());
	}
	
	public virtual void updateGauge (float val)
	{
		defaultClipRect.width = val;
		levelGaugeSprite.ClipRect = defaultClipRect;
	}
}
