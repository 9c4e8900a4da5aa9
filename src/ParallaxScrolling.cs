/*
 * Moves each background camera by the main camera's movement since the last frame, scaled per
 * axis.
 */
using UnityEngine;

public class ParallaxScrolling : MonoBehaviour {

	tk2dCamera mainCamera;
	
	public ParallaxCamera[] followingCameras;
	
	Vector3 mainCameraLastPosition;

	// Use this for initialization
	void Start () 
	{
		mainCamera = GetComponent<CameraScrollingScript>().mainCamera.GetComponent<tk2dCamera>();

		mainCameraLastPosition = mainCamera.transform.position;
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		var mainCameraMove =  mainCamera.transform.position - mainCameraLastPosition;

		if (mainCameraMove.magnitude > 0)
		{
			foreach (var c in followingCameras) 
			{
				// A main camera move of (2, 1) with factor (0.5, 0.25) moves that camera by (1,
				// 0.25); z is ignored.
				c.camera.transform.Translate (Vector3.right * mainCameraMove.x * c.parallaxFactor.x + Vector3.up * mainCameraMove.y * c.parallaxFactor.y);
			}
		}
		// Recorded every frame, so each move is applied only once.
		mainCameraLastPosition = mainCamera.transform.position;
	}

	[System.Serializable]
	public class ParallaxCamera
	{
		public tk2dCamera camera;
		public Vector3 parallaxFactor;

	}

}
