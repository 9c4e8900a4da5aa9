using UnityEngine;

/// <summary>
/// Runs in LateUpdate, after all Update calls, to undo any world rotation set that frame, including
/// rotation inherited from parents.
/// </summary>
public class PreventRotation : MonoBehaviour {

	void LateUpdate () {
	    transform.eulerAngles = Vector3.zero;
	}
}
