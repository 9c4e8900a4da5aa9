/*
 * Shakes a camera in place with per-frame decay. shake records the rest position, and each Update
 * jitters the camera around it until the intensity runs out, then snaps back.
 */
using UnityEngine;

public class FixedCameraShakingHandler : MonoBehaviour {
	public float defaultShakeIntensity = 0.3f;
	public float defaultShakeDecay = 0.002f;
	
	Transform m_camera;
	private bool shaking;
	private Vector3 originShakingPosition;
	private float shake_intensity;
	private float shakeDecay;
	
	// Use this for initialization
	void Start () 
	{
		m_camera = GetComponent<tk2dCamera> () == null ? transform : GetComponent<tk2dCamera>().transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (shaking)
		{
			// Decay is per frame, not per second: the defaults last 0.3 / 0.002 = 150 frames.
			shake_intensity -= shakeDecay;
			if (shake_intensity < 0f)
			{
				shaking = false;
				m_camera.position = originShakingPosition;
			}
			else
			{
				m_camera.position = originShakingPosition + Random.insideUnitSphere * shake_intensity * 2;
			}
		}
	}
	
	public void shake()
	{
		// Keeps the first rest position if a shake is already running, so the camera still returns
		// to it.
		if (!shaking)
			originShakingPosition = m_camera.position;
		shake_intensity = defaultShakeIntensity;
		shakeDecay = defaultShakeDecay;
		shaking = true;
	}
	
}
