/*
 * Animates a Light2D beam once, then removes it. Start stores the beam's configured range and size
 * as maxima and sets both to zero. The coroutine grows them linearly over 0.2 s, holds for 0.3 s,
 * shrinks them over 0.2 s, then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class HaloCounter : MonoBehaviour {

    float maxRange;
    float maxWidth;

    float timeGrowth = 0.2f;
    float timeStay = 0.3f;
    Light2D m_light;

	// Use this for initialization
	void Start () {
        m_light = GetComponent<Light2D>();

        maxRange = m_light.LightBeamRange;
        m_light.LightBeamRange = 0;

        maxWidth = m_light.LightBeamSize;
        m_light.LightBeamSize = 0;

        StartCoroutine(cr_animation());
	}
	
	
    IEnumerator cr_animation()
    {
        float startTime = Time.time;
        while (Time.time - startTime < timeGrowth)
        {
            // Halfway through the growth, at 0.1 s, both values are at half their maximum.
            m_light.LightBeamRange = maxRange * (Time.time - startTime) / timeGrowth;
            m_light.LightBeamSize = maxWidth * (Time.time - startTime) / timeGrowth;
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(timeStay);

        startTime = Time.time;
        while (Time.time - startTime < timeGrowth)
        {
            m_light.LightBeamRange = maxRange * (1 - (Time.time - startTime) / timeGrowth);
            m_light.LightBeamSize = maxWidth * (1 - (Time.time - startTime) / timeGrowth);
            yield return new WaitForEndOfFrame();
        }

        // The loop exits before the ratio reaches exactly 1, so zero is set here directly.
        m_light.LightBeamRange = 0;
        m_light.LightBeamSize = 0;

        Destroy(this.gameObject);
    }
}
