/*
 * Shakes the scrolling main camera with time-based decay. shake sets the intensity and remembers
 * the position, and stopShake ends the shake and restores that position when asked. Update halts
 * both decay and shaking only while the game is paused and the menu is showing.
 */
using UnityEngine;

public class ScrollingCameraShakingHandler : MonoBehaviour
{

    tk2dCamera mainCamera;
	
    float shakeDecay;
    float shake_intensity;
    bool shaking;
	
	PlayerManager m_playerManager;

	Vector3 m_savedPosition;
    bool m_restorePosition;
	
    // Use this for initialization
    void Start()
    {
		m_playerManager = FindObjectOfType<PlayerManager> ();
        mainCamera = GetComponent<CameraScrollingScript>().mainCamera.GetComponent<tk2dCamera>();
    }
	
    // Update is called once per frame
    void Update()
    {
        if (shaking)
        {
			if(!m_playerManager.paused || !MenuManager.instance.IsShowing())
			{
	            // Decay is per second: shake(0.3, 0.08) gives intensity 6 and decay 96, so it ends
	            // after about 0.06 seconds.
	            shake_intensity -= shakeDecay * Time.deltaTime;
	            // Offsets add onto the current position each frame rather than around a fixed
	            // point, which is why restoring the saved position matters.
	            mainCamera.transform.Translate(Random.insideUnitCircle * shake_intensity * 2);
	            if (shake_intensity < 0f)
	            {
	                stopShake();
	            }
			}
        }
    }
	
    public void shake(float intensity, float decay, bool restorePosition = false)
    {
        m_restorePosition = restorePosition;
        m_savedPosition = mainCamera.transform.position;
        shake_intensity = intensity*20;
        shakeDecay = decay * 20 * 60;
        shaking = true;
    }

    public void stopShake()
    {
        if (m_restorePosition)
        {
            mainCamera.transform.position = m_savedPosition;
        }
        shaking = false;
    }

}
