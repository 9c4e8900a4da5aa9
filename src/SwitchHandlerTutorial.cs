/*
 * On activation, opens the door whose object name is set in m_door.
 */
using UnityEngine;

public class SwitchHandlerTutorial : SwitchHandler {
	public string m_door;
	
	protected override void activate(){
		GameObject.Find (m_door).GetComponent <DoorHandler>().open ();
	}
}
