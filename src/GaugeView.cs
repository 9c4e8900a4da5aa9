/*
 * Base class for gauge displays: registerController stores the controller and subscribes
 * updateView to its onGaugeUpdate event.
 */
using UnityEngine;

public abstract class GaugeView : MonoBehaviour {
	
	protected GaugeController gaugeController;
		
	public void registerController (GaugeController aController)
	{
		gaugeController = aController;
		// Each call adds another subscription.
		gaugeController.onGaugeUpdate += updateView;
	}
	
	public abstract void updateView();
}
