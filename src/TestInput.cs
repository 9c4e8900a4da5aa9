/*
 * Logs a message whenever any button is pressed on the active InControl device, once from Update
 * and once from LateUpdate, to show which phase sees the press.
 */
using UnityEngine;
using InControl;

public class TestInput : MonoBehaviour {
	void Update ()
	{

		var inputDevice = InputManager.ActiveDevice;
		if( inputDevice.AnyButtonWasPressed )
		{
			Debug.Log("Update : button pressed");
		}
	}

	void LateUpdate()
	{
		var inputDevice = InputManager.ActiveDevice;
		if( inputDevice.AnyButtonWasPressed )
		{
			Debug.Log("LateUpdate : button pressed");
		}
	}
}
