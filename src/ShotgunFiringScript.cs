using UnityEngine;

/// <summary>
/// On the shotgun sprite. The Fire clip's frame events do the shooting: the bullet event sweeps a
/// cone of rays up to the range and hits the first shootable on each (once per target), the shell
/// event ejects a shell as the gun reloads, and the end of the clip makes the gun ready again.
/// </summary>
public class ShotgunFiringScript : MonoBehaviour {
	/// <summary>
	/// Shots left for the current Fire clip; set to 1 each time it starts.
	/// </summary>
	public int count;
	public bool m_superShot;
	/// <summary>
	/// Reach of the shot, from the Range skill.
	/// </summary>
	public float m_range;

	private PlayerControlScript m_player;
	private PlayerSpriteHandler m_spriteHandler;
	private ParticuleWeaponScript m_weapon;
	private ParticleSystem m_pellets;
	private SoundManager m_soundManager;

	void Awake() {
		m_weapon = GetComponent<ParticuleWeaponScript>();
		m_pellets = GetComponent<ParticleSystem>();
		tk2dSpriteAnimator animator = GetComponent<tk2dSpriteAnimator>();
		animator.AnimationEventTriggered += AnimationEventHandler;
		animator.AnimationCompleted += AnimationCompletedHandler;
	}

	void Start() {
		m_player = GetComponentInParent<PlayerControlScript>();
		m_spriteHandler = GetComponentInParent<PlayerSpriteHandler>();
		m_soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}

	void AnimationEventHandler(tk2dSpriteAnimator a_animator, tk2dSpriteAnimationClip a_clip, int a_frame) {
		if (a_clip.name != ConstantDefs.ANM_FIRE) {
			return;
		}
		switch (a_clip.GetFrame(a_frame).eventInt) {
			case ConstantDefs.EVENT_BULLET_OUT:
				if (count > 0) {
					count--;
					fire();
				}
				break;
			case ConstantDefs.EVENT_SHELL_OUT:
				Transform point = m_player.transform.FindChild("Sprite/Shotgun/ShellGenerationPoint");
				PoolManager.instance.InstantiatePooled(ConstantDefs.SHOTGUN_SHELL, point.position, Quaternion.identity).GetComponent<ShotgunShellGenerationScript>().Eject(m_player.getPlayerDirection());
				m_soundManager.play(ConstantDefs.SOUND_SHOTGUN_RELOAD);
				break;
		}
	}

	/// <summary>
	/// A finished clip (Fire, Melee, a hurt clip) leaves the gun idle, which makes the fighter ready
	/// to fire again.
	/// </summary>
	void AnimationCompletedHandler(tk2dSpriteAnimator a_animator, tk2dSpriteAnimationClip a_clip) {
		m_spriteHandler.PlayAnimation(ConstantDefs.ANM_IDLE);
	}

	private void fire() {
		m_soundManager.play(ConstantDefs.SOUND_SHOTGUN_FIRE);
		m_weapon.superShot = m_superShot;
		ShootableScript own = m_player.GetComponent<ShootableScript>();
		System.Collections.Generic.List<ShootableScript> hit = new System.Collections.Generic.List<ShootableScript>();
		Vector2 origin = transform.position;
		Vector2 forward = Vector2.right * m_player.getPlayerDirection();
		for (float angle = -ConstantDefs.SHOTGUN_BULLETS_CONE_ANGLE; angle <= ConstantDefs.SHOTGUN_BULLETS_CONE_ANGLE; angle += ConstantDefs.SHOTGUN_BULLETS_SWEEP_STEP) {
			Vector2 direction = Quaternion.AngleAxis(angle, Vector3.forward) * forward;
			foreach (RaycastHit2D ray in Physics2D.RaycastAll(origin, direction, m_range)) {
				ShootableScript target = ray.collider.GetComponentInParent<ShootableScript>();
				if (target != null && target != own) {
					if (!hit.Contains(target)) {
						hit.Add(target);
						target.hit(m_weapon, origin, origin + direction * ray.distance);
					}
					break;
				}
			}
		}
		// One pellet per ray of the sweep.
		m_pellets.Emit(Mathf.RoundToInt(2f * ConstantDefs.SHOTGUN_BULLETS_CONE_ANGLE / ConstantDefs.SHOTGUN_BULLETS_SWEEP_STEP) + 1);
		if (m_superShot) {
			// The super shot spends its gauge and gives back the damage it borrowed.
			m_player.GetComponent<SuperHandler>().spendSuperLevel1();
			m_player.GetComponent<SkillsHandler>().revertSavedSkills();
		}
	}
}
