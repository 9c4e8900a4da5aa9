/*
 * Holds a gauge value between 0 and gauge_max that callers spend and refill, and raises delegate
 * events when it empties, fills, drops below full or changes. Every successful spend or reload
 * ends in onGaugeUpdate, which is what views subscribe to. While m_Blocked is true, spends and
 * reloads leave the value unchanged and raise no events.
 */
using UnityEngine;

public class GaugeController : MonoBehaviour {

	public float gauge_current = 100f;
	public float gauge_max = 100f;
	
	public float gauge_spend_rate = 0.5f;
	public float gauge_reload_rate = 0.25f;

	public bool m_Blocked = false;

	public onGaugeEvent onGaugeEmpty;
	public onGaugeEvent onGaugeFull;
	public onGaugeEvent onGaugeNotFull;
	public onGaugeEvent onGaugeUpdate;
	
	public delegate void onGaugeEvent();
	
	public float getGaugeRatio()
	{
		// Returns a 0–1 fraction: for example 25 of 100 gives 0.25.
		return gauge_current / gauge_max;
	}
	
	public bool isFull()
	{
		return gauge_current == gauge_max;
	}
	
	public bool isEmpty()
	{
		return gauge_current == 0;
	}
	
	public void spendGauge(float rate)
	{
		// Spending on an empty gauge does nothing and fires no events.
		if(!m_Blocked && gauge_current > 0)
		{
			gauge_current -= rate;
			if(gauge_current <= 0)
			{
				// Fires before the value is clamped, so a listener reading gauge_current here can
				// see a value below zero.
				if(onGaugeEmpty != null)
					onGaugeEmpty();
				
				gauge_current = 0;
			}

			if(gauge_current != gauge_max)
				if(onGaugeNotFull != null)
					onGaugeNotFull();
			
			updateGauge();
		}
	}

	public void spendGauge()
	{
		spendGauge(gauge_spend_rate);
	}
	
	public void spendAllGauge()
	{
		// Passes gauge_max as the amount, which empties the gauge whenever gauge_current is at
		// most gauge_max.
		spendGauge(gauge_max);
	}
	
	public float reloadGauge()
	{
		return reloadGauge(gauge_reload_rate);	
	}
	
	public float reloadGaugeTo(float amount)
	{
		// Refills by the gap to the target and never goes negative. At 30 with target 80 this adds
		// 50; at 90 it adds 0, but the update event still fires.
		return reloadGauge(Mathf.Clamp(amount - gauge_current, 0, amount));
	}
	
	/// <summary>
	/// Returns the amount actually added after capping. For example, 90 of 100 with rate 25 ends at
	/// 100 and returns 10; a blocked gauge returns 0.
	/// </summary>
	public float reloadGauge(float rate)
	{
		float lastGauge = 0;
		
		if(!m_Blocked && gauge_current <= gauge_max)
		{
			lastGauge = gauge_current;
			gauge_current += rate;
			
			if(gauge_current > gauge_max)
			{		
				gauge_current = gauge_max;
			}
			
			lastGauge = gauge_current - lastGauge;
			
			// Fires on every reload that ends at the maximum, including one that starts already
			// full.
			if(gauge_current == gauge_max)
				if(onGaugeFull != null)
					onGaugeFull();
			
			updateGauge();
		}
		
		return lastGauge;
	}

	private void updateGauge()
	{
		if(onGaugeUpdate != null)
			onGaugeUpdate();
	}

}
