/*
 * Makes a lamp flicker at random. Awake finds the LampOn and LampOff children and the child
 * Light2D, and records the light's radius. Start lights the lamp and schedules the first burst,
 * and each burst schedules the next one. A coroutine switches the lamp off and on a random number
 * of times, setting the radius to 0 while off.
 */
using UnityEngine;
using System.Collections;

public class BlinkingLightScript : MonoBehaviour {

	private GameObject lampOn;
	private GameObject lampOff;
	private Light2D coneLight;
	private float defaultRangeConeLight;

	private void turnOn(){
		lampOn.SetActive (true);
		lampOff.SetActive (false);
		coneLight.LightRadius = defaultRangeConeLight;
	}

	private void turnOff(){
		lampOn.SetActive (false);
		lampOff.SetActive (true);
		coneLight.LightRadius = 0;
	}

	// Use this for initialization
	void Awake () {
		lampOn = transform.FindChild ("LampOn").gameObject;
		lampOff = transform.FindChild ("LampOff").gameObject;
		coneLight = GetComponentInChildren<Light2D> ();
		defaultRangeConeLight = coneLight.LightRadius;
	}

	void Start(){
		turnOn ();
		invokeNextBlink ();
	}
	
	void invokeNextBlink () {
		// The integer Random.Range excludes its upper bound and returns 0 to 7, so bursts start 4
		// to 11 whole seconds apart.
		Invoke ("startBlink", 4 + Random.Range(0, 8));
	}

	private void startBlink(){
		StartCoroutine (blink ());
		invokeNextBlink ();
	}

	private IEnumerator blink(){
		// Each burst has 1 to 6 blinks, with off periods of up to 0.1 s and on gaps of up to 0.4
		// s.
		int blinkCount = 1 + Random.Range (0, 6);
		for (int i = 0; i < blinkCount; i++) {
			turnOff ();
			yield return new WaitForSeconds (Random.Range(0f, 1f)/10);
			turnOn ();
			yield return new WaitForSeconds (Random.Range(0f, 2f) / 5);
		}
	}

}
