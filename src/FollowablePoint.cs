/*
 * A followable marker that always reports true; CameraScrollingScript.forceFocus(Transform) looks
 * it up.
 */
using UnityEngine;

public class FollowablePoint : MonoBehaviour, IFollowable {

	public bool isFollowable()
	{
		return true;
	}

}
