/*
 * Zooms the main tk2d camera, and any listed following cameras, according to how spread out the
 * followed objects are. Each Update picks the first zoom segment whose range holds
 * CameraScrollingScript's max distance and eases toward that segment's multiplier. The chosen
 * segment also supplies the floor that getCurrentYLimit applies when the scroller asks for its Y.
 * forceFocus overrides both with a fixed zoom and no floor until releasedForceFocus.
 */
using UnityEngine;
using System.Collections;

public class CameraZoomingHandler : MonoBehaviour {
	public float zoomDuration;

	public ZoomSegment[] zoomSegments;

	public tk2dCamera[] followingCameras;
	public float[] followingZoomFactor;

	tk2dCamera mainCamera;

	CameraScrollingScript cameraScroller;

	float defaultZoomingFactor;
	float[] defaultFollowingZoomingFactors;

	int currentZoomSegmentIndex = -1;

	float currentZoom = 1;
	float currentYLimit;

	float zeroVelocity = 0;
	float zeroVelocity2 = 0;

	bool isForcedFocus;
	float forcedFocusZoom;

	void Start () 
	{
		cameraScroller = GetComponent<CameraScrollingScript>();
		mainCamera = cameraScroller.mainCamera.GetComponent<tk2dCamera>();
		defaultZoomingFactor = mainCamera.ZoomFactor;
		// Base zoom factors are captured once, so every later zoom is a multiple of the starting
		// value rather than compounding.
		defaultFollowingZoomingFactors = new float[followingCameras.Length];
		for (int i=0;i<followingCameras.Length;i++)
		{
			defaultFollowingZoomingFactors[i] = followingCameras[i].ZoomFactor;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{

		// During a forced focus the index is -1, which getCurrentYLimit treats as no segment.
		currentZoomSegmentIndex = isForcedFocus ? -1 : findSuitableSegment(cameraScroller.getMaxDistanceToPlayer());

		float newZoom = isForcedFocus ? forcedFocusZoom : zoomSegments[currentZoomSegmentIndex].zoomMultiplyer;

		if (newZoom != currentZoom)
		{
			// Eases over about 0.35 seconds, keeping the velocity in zeroVelocity between frames.
			currentZoom = Mathf.SmoothDamp(currentZoom, newZoom, ref zeroVelocity, 0.35f);
			updateCamerasZoomingFactor();
		}
	}

	IEnumerator updateZoomingFactor(float newZoom)
	{
		// A linear step per second that covers the gap in zoomDuration seconds. The loop stops
		// once less than one frame's step remains, then snaps to the target.
		float step = (newZoom - currentZoom) / zoomDuration;
		
		while ((Mathf.Abs(newZoom - currentZoom) >= Mathf.Abs(step) * Time.deltaTime))			
		{
			currentZoom += step * Time.deltaTime;
			updateCamerasZoomingFactor();	
			yield return new WaitForEndOfFrame(); 		//ne pas retirer cette ligne
		}
		
		currentZoom = newZoom;
		updateCamerasZoomingFactor();
	}

	void updateCamerasZoomingFactor()
	{
		mainCamera.ZoomFactor = currentZoom * defaultZoomingFactor;

		for (int i=0;i<followingCameras.Length;i++)
		{
			// A factor of zero or less leaves that camera's zoom untouched.
			if (followingZoomFactor[i] > 0)
			{
				followingCameras[i].ZoomFactor = defaultFollowingZoomingFactors[i] * currentZoom * followingZoomFactor[i];
			}
		}
	}

	int findSuitableSegment(float distance)
	{
		int result = 0;
		// The first match wins, with ranges open below and closed above; if none matches, segment
		// 0 is used. Segments (0,5] and (5,10] give 1 for a distance of 7 and 0 for a distance of
		// 0.
		for (int i=0;i<zoomSegments.Length;i++)
		{
			if (distance > zoomSegments[i].minRange && distance <= zoomSegments[i].maxRange)
			{
				result = i;
				break;
			}
		}
		
		return result;
	}
	
	public void releasedForceFocus()
	{
		isForcedFocus = false;
	}

	public void forceFocus(float zoom)
	{
		isForcedFocus = true;
		forcedFocusZoom = zoom;
	}

	public float getCurrentYLimit(float currentY)
	{
		if (isForcedFocus || currentZoomSegmentIndex < 0 || currentZoomSegmentIndex >= zoomSegments.Length || currentY >= zoomSegments[currentZoomSegmentIndex].minY)
		{
			currentYLimit = currentY;
			return currentY;
		}

		// Below the floor, the returned Y eases toward minY instead of jumping. When Y is not
		// clamped, currentYLimit tracks the input, so easing starts from the last free Y.
		currentYLimit = Mathf.SmoothDamp(currentYLimit, zoomSegments[currentZoomSegmentIndex].minY, ref zeroVelocity2, 0.35f);
		return currentYLimit;
	}
	[System.Serializable]
	public class ZoomSegment
	{
		public float minRange, maxRange, zoomMultiplyer, minY;
	}

}
