/*
 * A power-down that rocks the camera group. While it is on and not paused, FixedUpdate sets the
 * group's z rotation to its saved start value plus a sine swing of ±15 degrees. Unperform stops
 * the swing and restores the rotation saved in Start.
 */
using UnityEngine;
using System.Collections;

public class PowerDownSeaSickness : PowerDownGeneric
{
	private Transform cameraGroup;
	private Vector3 defaultRotation;
	private bool powerOn;
	private float startTime;
	private bool paused;

	void Start()
	{
		cameraGroup = GameObject.Find ("Cameras").transform;
		defaultRotation = cameraGroup.localEulerAngles;
	}

	protected override void performPowerdown()
	{
		// Real time is used, so Time.timeScale does not change the swing; the period is 2π, about
		// 6.3 s.
		startTime = Time.realtimeSinceStartup;
		powerOn = true;
	}

	protected override void unperformPowerdown()
	{
		powerOn = false;
		cameraGroup.localEulerAngles = defaultRotation;
	}

	void FixedUpdate()
	{
		if (powerOn && !paused) {
			Vector3 localEulerAngles = cameraGroup.localEulerAngles;
			localEulerAngles.z = defaultRotation.z + Mathf.Sin((Time.realtimeSinceStartup - startTime) * 1.0f) * 15.0f;
			cameraGroup.localEulerAngles = localEulerAngles;
		}
	}

	public override void pausePowerDown(float duration)
	{
		StartCoroutine (cr_pause (duration));
	}

	IEnumerator cr_pause(float duration) 
	{
		paused = true;
		yield return new WaitForSeconds (duration);
		// Restarting the clock after the pause makes the swing resume from the rest angle. The
		// angle stays frozen during the pause.
		startTime = Time.realtimeSinceStartup;
		paused = false;
	}
}
