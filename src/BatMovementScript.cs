using UnityEngine;

/// <summary>
/// Bat released by the zombie super: it flies at an opponent of its owner, sticks to the first
/// other fighter it touches (BatContactScript), bites on the BITE frame event of its bite clip and
/// falls dead when that clip ends.
/// </summary>
public class BatMovementScript : MonoBehaviour, IPooledObject
{
	public float m_Speed = 80f;
	public PlayerControlScript m_Owner;

	PlayerControlScript m_Target;
	PlayerControlScript m_Victim;
	BatContactScript m_contact;
	tk2dSpriteAnimator m_animator;
	tk2dSprite m_sprite;
	PlayerManager m_playerManager;

	void Awake()
	{
		m_contact = GetComponentInChildren<BatContactScript>();
		m_animator = GetComponent<tk2dSpriteAnimator>();
		m_sprite = GetComponent<tk2dSprite>();
		m_animator.AnimationEventTriggered += onAnimationEvent;
		m_animator.AnimationCompleted += onAnimationCompleted;
	}

	void Start()
	{
		m_playerManager = FindObjectOfType<PlayerManager>();
	}

	void Update()
	{
		// A stuck bat is the victim's child and moves with it.
		if (m_Victim != null)
		{
			return;
		}

		// The owner is set just after the bat leaves the pool, so the target is picked here.
		if (m_Target == null || m_Target.isDead())
		{
			m_Target = m_playerManager.GetRandomOpponent(m_Owner != null ? m_Owner.getPlayerNumber() : -1);
		}

		if (m_Target == null)
		{
			m_animator.Play(ConstantDefs.ANM_BAT_IDLE);
			return;
		}

		Vector3 direction = m_Target.transform.position - transform.position;
		direction.z = 0;
		m_sprite.FlipX = direction.x < 0;
		m_animator.Play(ConstantDefs.ANM_BAT_FLY);
		transform.position += Vector3.ClampMagnitude(direction, m_Speed * Time.deltaTime);
	}

	public void StuckTo(PlayerControlScript a_player)
	{
		if (m_Victim == null)
		{
			m_Victim = a_player;
			transform.parent = a_player.transform;
			m_animator.Play(ConstantDefs.ANM_BAT_BITE);
		}
	}

	void onAnimationEvent(tk2dSpriteAnimator a_animator, tk2dSpriteAnimationClip a_clip, int a_frame)
	{
		if (m_Victim != null && a_clip.GetFrame(a_frame).eventInt == ConstantDefs.BITE)
		{
			// The owner is the origin of the bite, so a kill counts for the one who released the bat.
			m_contact.origin = m_Owner;
			m_Victim.GetComponent<ShootablePlayerScript>().hit(m_contact, transform.position, m_Victim.transform.position);
		}
	}

	void onAnimationCompleted(tk2dSpriteAnimator a_animator, tk2dSpriteAnimationClip a_clip)
	{
		if (a_clip.name == ConstantDefs.ANM_BAT_BITE)
		{
			GetComponent<ShootableBatScript>().Destruct();
		}
	}

	public void OnPoolActivate()
	{
		m_Owner = null;
		m_Target = null;
		m_Victim = null;
		GetComponent<ShootableBatScript>().Reset();
		m_animator.Play(ConstantDefs.ANM_BAT_FLY);
	}

	public void OnPoolDeactivate()
	{
	}
}
