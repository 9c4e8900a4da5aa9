/*
 * Sweeps a 2D light cone back and forth between minAngle and maxAngle on a sine wave. When a
 * Player-tagged object enters or leaves this light, the light is recoloured and the parent room is
 * asked to open or close its door. Listeners go onto static Light2D events in Start and are
 * removed in OnDestroy.
 */
using UnityEngine;

public class LaserDoorSineScript : MonoBehaviour {

	private Light2D m_light;
	private float startTime;
	private LabroomHandler labroom;

	public float maxAngle = -230f;
	public float minAngle = -250f; 
	public float speed = 10;
	
	public Color defaultLight;
	public Color okLight;
	public Color koLight;

	void Start () {
		m_light = GetComponent<Light2D>();
		startTime = Time.time;
		labroom = GetComponentInParent<LabroomHandler>();

		m_light.LightColor = defaultLight;

		Light2D.RegisterEventListener(LightEventListenerType.OnEnter, OnLightEnter);
		Light2D.RegisterEventListener(LightEventListenerType.OnExit, OnLightExit);
	
	}
	
	// Update is called once per frame
	void Update () {

		if (maxAngle != minAngle) {
			// The sine's -1..1 is mapped onto the range: with the defaults the centre is -240 and
			// the half-span is 10, so the cone start swings between -250 and -230.
			m_light.LightConeStart = Mathf.Sin((Time.time - startTime)*speed) * (maxAngle-minAngle)/2 + (maxAngle+minAngle)/2;
		}



	}

	private void OnLightEnter(Light2D lightObject, GameObject collidingObject)
	{
		// The events are static and fire for every light, so only calls for this light are
		// handled.
		if (collidingObject != null && lightObject.GetInstanceID() == m_light.GetInstanceID()) {
			Debug.Log("Light enter with : " + collidingObject);
			if (collidingObject.transform.CompareTag("Player")) {
				m_light.LightColor = okLight;
				labroom.openDoor();
			}
		}
	}

	private void OnLightExit(Light2D lightObject, GameObject collidingObject)
	{

		if (collidingObject != null && lightObject.GetInstanceID() == m_light.GetInstanceID()) {
			Debug.Log("Light exit with : " + collidingObject);
			if (collidingObject.transform.CompareTag("Player")) {
				m_light.LightColor = defaultLight;
				labroom.closeDoor();
			}
		}
	}

	void OnDestroy()
	{
		Light2D.UnregisterEventListener(LightEventListenerType.OnEnter, OnLightEnter);
		Light2D.UnregisterEventListener(LightEventListenerType.OnExit, OnLightExit);
	}

}
