/*
 * Singleton that maps world positions seen by the main game camera to the matching point in the
 * GUI camera's space, so UI elements can sit over game objects.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public static UIManager instance{ get; private set; }

	private tk2dCamera uiCamera;
	private tk2dCamera mainCamera;
	void Awake()
	{
		instance = this;

		uiCamera = GameObject.Find("tk2dGUICamera").GetComponent<tk2dCamera>();
		mainCamera = Camera.main.GetComponent<tk2dCamera>();
	}

	public Vector3 GetDisplayPoint(Vector3 a_worldPoint)
	{
		// Converts world to screen through the main camera, then screen to world through the GUI
		// camera.
		return uiCamera.ScreenCamera.ScreenToWorldPoint(mainCamera.ScreenCamera.WorldToScreenPoint(a_worldPoint));
	}
}
