/*
 * Sets the scroller's canScrollLeft flag according to whether the camera's lower-left world corner
 * has passed minX.
 */
using UnityEngine;

public class ScrollingLimitHandler : MonoBehaviour {

	Camera mainCamera;

	public float minX;

	public float minY;

	CameraScrollingScript cameraScroller;

	void Start () 
	{
		cameraScroller = GetComponent<CameraScrollingScript>();
		mainCamera = cameraScroller.mainCamera;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 leftLowCorner = mainCamera.ViewportToWorldPoint(Vector3.zero);

		// The flag is written only when it changes.
		if(leftLowCorner.x < minX && cameraScroller.canScrollLeft)
		{
			cameraScroller.canScrollLeft = false;
		}

		else if(leftLowCorner.x >= minX && !cameraScroller.canScrollLeft)
		{
			cameraScroller.canScrollLeft = true;
		}
	}
}
