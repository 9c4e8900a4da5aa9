/*
 * Raises the shared TutorialStep value to numEvent in two cases: when a player enters the trigger
 * while it is activated, or when the object is disabled or destroyed with onDestroy set. Its
 * Sprite child mirrors the activated state.
 */
using UnityEngine;

public class EventThrower : MonoBehaviour
{
	public int numEvent;

	public bool onDestroy;

	public bool onEnter;

	private bool thrown;

	private CinematicManager cinematicManager;

	private GameObject m_sprite;

	private bool m_activated;

	public bool Activated
	{
		get
		{
			return m_activated;
		}
		set
		{
			m_activated = value;
			if (m_sprite)
			{
				m_sprite.SetActive(m_activated);
			}
		}
	}

	private void Awake()
	{
		m_sprite = transform.FindChild("Sprite") == null ? null : transform.FindChild("Sprite").gameObject;
		cinematicManager = Object.FindObjectOfType<CinematicManager>();
	}

	private void Start()
	{
		Activated = false;
	}

	private void OnTriggerEnter2D(Collider2D aCollision)
	{
		if (m_activated && onEnter && !(aCollision.gameObject.GetComponentInParent<PlayerControlScript>() == null))
		{
			throwEvent();
		}
	}

	private void OnDestroy()
	{
		if (!thrown && onDestroy)
		{
			throwEvent();
		}
	}

	private void OnDisable()
	{
		// The disable and destroy paths do not check Activated.
		if (!thrown && onDestroy)
		{
			throwEvent();
		}
	}

	private void throwEvent()
	{
		// Steps only move forward. With TutorialStep 3 and numEvent 5, it becomes 5; with numEvent
		// 2, nothing changes and thrown stays false.
		if (cinematicManager != null && GameStatusManager.instance.Get<int>("TutorialStep") < numEvent)
		{
			GameStatusManager.instance.Set("TutorialStep", numEvent);
			thrown = true;
			Activated = false;
		}
	}

	public void Activate()
	{
		Activated = true;
	}

	public void Deactivate()
	{
		Activated = false;
	}
}
