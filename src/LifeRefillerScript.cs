/*
 * Subscribes to the player's life gauge and calls reloadGauge(100) each time the gauge reports it
 * is not full.
 */
using UnityEngine;

public class LifeRefillerScript : MonoBehaviour {

    private GaugeController lifeGauge;
	// Use this for initialization
	void Start () {
        lifeGauge = GetComponent<PlayerControlScript>().lifeGaugeManager;

        lifeGauge.onGaugeNotFull += replenishLife;
	}

    private void replenishLife()
    {
        lifeGauge.reloadGauge(100f);
    }

}
