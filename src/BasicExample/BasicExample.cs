/*
 * Each frame, the active InControl device's left stick spins this object about world axes, and its
 * two action buttons tint the object's material.
 */
using UnityEngine;
using InControl;

namespace BasicExample
{
	public class BasicExample : MonoBehaviour
	{
		void Update()
		{
			var inputDevice = InputManager.ActiveDevice;

			// A full stick deflection of 1 turns the object 500 degrees per second, because
			// multiplying by Time.deltaTime spreads each turn over the frame's duration.
			transform.Rotate( Vector3.down, 500.0f * Time.deltaTime * inputDevice.LeftStickX, Space.World );
			transform.Rotate( Vector3.right, 500.0f * Time.deltaTime * inputDevice.LeftStickY, Space.World );

			var color1 = inputDevice.Action1.IsPressed ? Color.red : Color.white;
			var color2 = inputDevice.Action2.IsPressed ? Color.green : Color.white;

			GetComponent<Renderer>().material.color = Color.Lerp( color1, color2, 0.5f );
		}
	}
}
