/*
 * Groups eight Unity KeyCode bindings (four directions, jump, three fire actions) into one
 * serializable set.
 */
using UnityEngine;

[System.Serializable]
public class PlayerKeyDef {
	public KeyCode keyLeft;
	public KeyCode keyRight;
	public KeyCode keyDown;
	public KeyCode keyUp;
	public KeyCode keyJump;
	public KeyCode keyFire1;
	public KeyCode keyFire2;
	public KeyCode keyFire3;
}
