/*
 * Each frame, rescales a Light2D beam's range and/or size around the values captured at Start by a
 * random factor, which makes the beam flicker.
 */
using UnityEngine;

public class LaserBeamFlicker : MonoBehaviour {

    private Light2D m_light;
    private float defaultRange;
    private float defaultSize;
    public float delta = 1f;
    public bool range;
    public bool size;


    // Use this for initialization
    void Start()
    {
        m_light = GetComponent<Light2D>();
        defaultSize = m_light.LightBeamSize;
        defaultRange =  m_light.LightBeamRange;
    }

    void Update()
    {
        int random = Random.Range(0, 100);
        if (range)
        {
            // random - 50 runs from -50 to 49, so with delta 1 the factor falls between 0.5 and
            // 1.49. Range and size share the same random value each frame.
            m_light.LightBeamRange = defaultRange * (1f + (random - 50) * delta / 100f);
        }
        if (size)
        {
            m_light.LightBeamSize = defaultSize * (1f + (random - 50) * delta / 100f);
        }
    }

}
