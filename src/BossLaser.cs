/*
 * Draws a laser beam as a tiled sprite stretched along m_Direction until it reaches a collider on
 * the Middleground or LaserObstacle layers. A particle object sits at the beam's end. Activate and
 * Deactivate switch the beam, its color and its collider. Launch tweens the emitter from its start
 * position to that position plus m_Target over the given time. While the laser is active, Update
 * raycasts every frame and resizes the beam.
 */
using UnityEngine;

public class BossLaser : MonoBehaviour
{
	private GameObject m_Particles;
	private tk2dTiledSprite m_sprite;

	public Vector2 m_Target;
	public Vector3 m_Direction;

	private float m_Size;
	private float deltaRay = 8.0f;

	private int m_Mask;

	private Vector2 m_DefaultDimensions;

	private Vector3 m_initialPosition;

	private bool m_Activated;

	public void Awake()
	{
		m_Particles = transform.FindChild ("LaserParticles").gameObject;
		m_sprite = GetComponent<tk2dTiledSprite> ();

		m_DefaultDimensions = m_sprite.dimensions;
		m_Mask = (1 << LayerMask.NameToLayer("Middleground")) | (1 << LayerMask.NameToLayer("LaserObstacle"));

		m_initialPosition = transform.position;
	}

	public void Start()
	{
		m_Particles.SetActive (false);
		setSize(0.0f);
	}

	public void Update()
	{
		if (m_Activated) {

			// The ray starts deltaRay units out, which keeps it from hitting at the emitter, and
			// deltaRay is added back to get the length measured from the emitter.
			RaycastHit2D hit = Physics2D.Raycast (transform.position + (m_Direction * deltaRay), m_Direction, Mathf.Infinity, m_Mask);

			if (hit.collider != null)
			{
				float newSize = hit.distance + deltaRay;
				//we have a hit
				Debug.DrawRay (transform.position + m_Direction * 8.0f, m_Direction * hit.distance, Color.green);
				if (Mathf.Abs(newSize - m_Size) > 0.1f)
				{
					// A shorter target is applied at once, while a longer one grows by lerp. For
					// example, from 0 toward a hit at 100 (target 108) at 60 fps, the first frame
					// gives 108 × 0.167 ≈ 18. The particles show only once the length is within
					// 0.1 of the target.
					setSize (newSize < m_Size ? newSize : Mathf.Lerp (m_Size, newSize, Time.deltaTime * 10.0f));
					m_Particles.SetActive (false);
				}
				else
				{
					m_Particles.SetActive (true);
				}
			}
		}
	}

	private void setSize(float a_Size)
	{
		m_Size = a_Size;
		// Only the height follows the length, and the width keeps the value read in Awake.
		m_sprite.dimensions = (Vector2.up * m_Size) + (Vector2.right * m_DefaultDimensions.x); 
		m_Particles.transform.position = transform.position + (m_Direction * m_Size);
	}

	public void Launch(float a_time)
	{
		m_Particles.SetActive (false);
		setSize(0.0f);
		LeanTween.value (this.gameObject, (x) =>
		                 {
			transform.position = x;
		},
		m_initialPosition,
		m_initialPosition + (Vector3)m_Target,
		a_time).
			setOnComplete(()=>{
			m_Particles.SetActive(false);
			setSize(0.0f);
		});

	}

	public void Activate()
	{
		m_Particles.SetActive (true);
		setSize(0.0f);
		m_sprite.color = Color.black;
		GetComponent<Collider2D>().enabled = true;
		m_Activated = true;
	}

	public void Deactivate()
	{
		m_Particles.SetActive (false);
		setSize(0.0f);
		GetComponent<Collider2D>().enabled = false;
		m_sprite.color = Color.clear;
		m_Activated = false;
	}
    
}
