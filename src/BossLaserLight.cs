/*
 * Switches all child Light2D components on or off together through Activated. Start clears only
 * the flag and leaves the lights as they are.
 */
using UnityEngine;

public class BossLaserLight : MonoBehaviour
{

	private bool m_Activated;

	private Light2D[] m_Lights;

	public bool Activated{

		get {return m_Activated;}
		set { 
			m_Activated = value;
			foreach (Light2D l in m_Lights) l.enabled = m_Activated;
		}
	}

	void Awake()
	{
		m_Lights = GetComponentsInChildren<Light2D> ();
	}

	void Start()
	{
		m_Activated = false;
	}
}
