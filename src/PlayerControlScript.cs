using UnityEngine;
using System.Collections;

/// <summary>
/// A fighter driven by its ActionSet: run, jump, double jump and jetpack on Jump (action 1), shield
/// on action 2 (ShieldHandler), shoot or melee on action 3, throw on action 4 (the attached item),
/// supers on the triggers (SuperHandler). PlayerCPUControlScript overrides the key methods.
/// Controls run in Update so that one-frame key edges are never missed; the body moves in
/// FixedUpdate through MovableController.
/// </summary>
public class PlayerControlScript : MovableController, IFollowable {
	public SuperGaugeView m_superView;
	public LifeGaugeSmallView m_lifeView;
	public ItemView playerItemView;
	public ItemSmallView playerItemSmallView;
	public GaugeController lifeGaugeManager;
	public GaugeController superGaugeManager;
	public tk2dSpriteAnimator _animatedSprite;
	public Collider2D _collider;
	public ParticleSystem jetpackSmoke;
	public Character character;
	public ActionSet m_Actions;
	public CharacterSelectorMode m_playerMode;
	public CPULevel m_level;
	public ShootableScript currentMeleeTarget;
	public float rateOfFire;
	public bool readyToFire = true;
	public bool bypassAnimation;
	public bool canPickupItem = true;
	public bool canThrowItem = true;
	public bool isHoldingLoot;
	public bool invertXAxis;
	public bool deathImpactFromLeft;
	public bool m_InDanger;
	public bool m_PickingUpPermanentItem;
	public bool preventControlHandling;
	public bool preventJetpacking;
	public bool preventJumpingKey;
	public bool preventShooting;

	/// <summary>
	/// Running: speed gained per second, and the share of speed lost per second without input.
	/// The top speed comes from the Speed skill (SkillsHandler).
	/// </summary>
	public float _acceleration = 1500f;
	public float _braking = 10f;
	public float _air_braking = 2f;
	[HideInInspector]
	public float _maxSpeed;
	/// <summary>
	/// Upward acceleration while the jetpack burns; it must beat PhysicsConstants.GRAVITY.
	/// </summary>
	public float jetpackForce = 1800f;
	public int jetpackSmokeFrameRate = 3;

	protected PlayerManagerGeneric playerManager;
	protected ShootablePlayerScript shootablePlayerScript;
	protected int playerNumber;
	protected int m_FacingDirection = 1;

	public event System.Action<Object> onShoot;
	public event System.Action<Object> onPickupItem;
	public event System.Action<Object> onDetachItem;
	public event System.Action onDoublejump;
	public event System.Action onJetpackStart;
	public event System.Action onJetpackStop;

	private PlayerSpriteHandler m_spriteHandler;
	private SkillsHandler m_skillsHandler;
	private ShieldHandler m_shieldHandler;
	private SoundManager m_soundManager;
	private tk2dSprite m_sprite;
	private GameObject m_arrow;
	private GameObject m_status;
	private int m_colliderLayer;

	private float m_currentSpeed;
	private bool m_jetpacking;
	private bool m_doubleJumped;
	private float m_jumpTime;
	private int m_smokeCounter;
	private bool m_frozen;
	private ItemObject m_item;
	private Collider2D m_droppedLedge;
	private ContactPoint2D m_contactPoint;
	private Coroutine m_vibration;

	public override void Awake() {
		// The collision box comes from the collider, so it is found before the rays are built.
		_collider = transform.FindChild("Collider").GetComponent<BoxCollider2D>();
		base.Awake();
		m_colliderLayer = _collider.gameObject.layer;

		m_sprite = transform.FindChild("Sprite").GetComponent<tk2dSprite>();
		_animatedSprite = m_sprite.GetComponent<tk2dSpriteAnimator>();
		jetpackSmoke = transform.FindChild("Sprite/Jetpack/Smoke").GetComponent<ParticleSystem>();
		lifeGaugeManager = transform.FindChild("HUD/LifeGauge").GetComponent<GaugeController>();
		m_lifeView = lifeGaugeManager.GetComponent<LifeGaugeSmallView>();
		superGaugeManager = transform.FindChild("HUD/SuperGauge").GetComponent<GaugeController>();
		m_superView = superGaugeManager.GetComponent<SuperGaugeView>();
		m_superView.registerController(superGaugeManager);
		playerItemSmallView = transform.FindChild("Sprite/Head/ItemHUD").GetComponent<ItemSmallView>();
		m_arrow = transform.FindChild("HUD/Arrow").gameObject;
		m_status = transform.FindChild("HUD/Status").gameObject;

		shootablePlayerScript = GetComponent<ShootablePlayerScript>();
		m_spriteHandler = GetComponent<PlayerSpriteHandler>();
		m_skillsHandler = GetComponent<SkillsHandler>();
		m_shieldHandler = GetComponent<ShieldHandler>();
		playerManager = GameObject.Find("SceneManager").GetComponent<PlayerManagerGeneric>();
		m_soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();

		// The weapons took their owner in their own Awake; a CPU fighter replaces the human
		// script after that, so the owner is set again here.
		foreach (WeaponScript weapon in GetComponentsInChildren<WeaponScript>(true)) {
			weapon.origin = this;
		}
	}

	protected override void initialize() {
		base.initialize();
		m_CollisionBoxCenter = _collider.offset;
		m_CollisionBoxSize = _collider.bounds.size;
		m_CollisionByPassedObjects.Add(_collider);
	}

	public void InitializeCharacter(Character a_character, int a_skin) {
		character = a_character;
		GetComponent<SkinHandler>().SetSkin(a_character.skinPrefix, a_skin);
		m_skillsHandler.Initialize(a_character);
	}

	public void SetInputDevice(ActionSet a_actions) {
		m_Actions = a_actions;
	}

	public void setPlayerNumber(int a_number) {
		playerNumber = a_number;
	}

	public int getPlayerNumber() {
		return playerNumber;
	}

	/// <summary>
	/// 1 faces right, -1 faces left; the body sprite is flipped to match.
	/// </summary>
	public void setPlayerDirection(int a_direction) {
		m_FacingDirection = a_direction;
		m_sprite.FlipX = a_direction == -1;
	}

	public int getPlayerDirection() {
		return m_FacingDirection;
	}

	/// <summary>
	/// The human on the menu controller, whose progression is recorded.
	/// </summary>
	public bool IsMainPlayer() {
		return m_playerMode == CharacterSelectorMode.PLAYER && m_Actions != null && m_Actions == PermanentGameProperties.instance.menuActions;
	}

	public bool isFollowable() {
		return !isDead();
	}

	public bool isDead() {
		return shootablePlayerScript.isDead();
	}

	public bool isDying() {
		return shootablePlayerScript.isDying();
	}

	public bool isReactive() {
		return shootablePlayerScript.isReactive();
	}

	/// <summary>
	/// New round: still, solid, full life, no item, no status; the prevent switches are left to
	/// whoever set them.
	/// </summary>
	public void reset() {
		ResetVelocity();
		stopJetpack();
		m_doubleJumped = false;
		m_frozen = false;
		m_Kinematic = false;
		_collider.isTrigger = false;
		_collider.gameObject.layer = m_colliderLayer;
		readyToFire = true;
		invertXAxis = false;
		currentMeleeTarget = null;
		detachItem();
		canPickupItem = true;
		canThrowItem = true;
		isHoldingLoot = false;
		SetStatus(Status.NONE);
		HideArrow();
		StopVibration();
		lifeGaugeManager.reloadGauge(lifeGaugeManager.gauge_max);
		shootablePlayerScript.reset();
		m_lifeView.ResetWhite();
		m_lifeView.Show();
		m_superView.Show();
		playerItemSmallView.Show();
	}

	/// <summary>
	/// Holds the fighter in place, out of control, until unfreeze.
	/// </summary>
	public void freeze() {
		m_frozen = true;
		ResetVelocity();
		stopJetpack();
	}

	public void unfreeze() {
		m_frozen = false;
	}

	public override void ResetVelocity() {
		base.ResetVelocity();
		m_currentSpeed = 0f;
	}

	public void stopJetpack() {
		if (m_jetpacking) {
			m_jetpacking = false;
			jetpackSmoke.Stop();
			m_soundManager.stop(ConstantDefs.SOUND_JETPACK);
			if (onJetpackStop != null) {
				onJetpackStop();
			}
		}
	}

	/// <summary>
	/// Speed is kept as a magnitude along the facing direction, so control resumes from the speed
	/// a hit left.
	/// </summary>
	public void matchCurrentSpeedToBody() {
		m_currentSpeed = m_Velocity.x * m_FacingDirection;
	}

	public void ApplyHitVelocity(Vector3 a_force) {
		stopJetpack();
		m_Velocity = a_force;
	}

	/// <summary>
	/// Returns the life actually regained, less than asked when the gauge fills.
	/// </summary>
	public int RegainHealth(int a_amount) {
		return Mathf.RoundToInt(lifeGaugeManager.reloadGauge(a_amount));
	}

	public void SetStatus(Status a_status) {
		m_status.SetActive(a_status != Status.NONE);
	}

	public void PlayAnimation(string a_clip, bool a_forcePlay) {
		m_spriteHandler.PlayAnimation(a_clip, a_forcePlay);
	}

	public void LaunchVictory() {
		ResetVelocity();
		stopJetpack();
		PlayAnimation(ConstantDefs.ANM_VICTORY, true);
	}

	public void ShowArrow() {
		m_InDanger = true;
		m_arrow.SetActive(true);
	}

	public void HideArrow() {
		m_InDanger = false;
		m_arrow.SetActive(false);
	}

	/// <summary>
	/// Rumbles the fighter's device for a_time seconds; a new call replaces a running one.
	/// </summary>
	public void Vibrate(float a_intensity, float a_time) {
		if (m_Actions != null && m_Actions.Device != null) {
			StopVibration();
			m_Actions.Device.Vibrate(a_intensity);
			m_vibration = StartCoroutine(cr_vibrate(a_time));
		}
	}

	public void StopVibration() {
		if (m_vibration != null) {
			StopCoroutine(m_vibration);
			m_vibration = null;
		}
		if (m_Actions != null && m_Actions.Device != null) {
			m_Actions.Device.StopVibration();
		}
	}

	IEnumerator cr_vibrate(float a_time) {
		yield return new WaitForSeconds(a_time);
		m_vibration = null;
		m_Actions.Device.StopVibration();
	}

	public ContactPoint2D getCurrentContactPoint() {
		return m_contactPoint;
	}

	void OnCollisionEnter2D(Collision2D a_collision) {
		if (a_collision.contacts.Length > 0) {
			m_contactPoint = a_collision.contacts[0];
		}
	}

	/// <summary>
	/// Takes count units of an item prefab (an ItemObject); more of the item already held adds to
	/// its count, another item replaces it.
	/// </summary>
	public void attachItem(Object a_prefab, int a_count) {
		if (!hasItemAttached(a_prefab.name)) {
			detachItem();
			Object clone = Instantiate(a_prefab, transform.position, Quaternion.identity);
			GameObject itemObject = clone is GameObject ? (GameObject)clone : ((Component)clone).gameObject;
			itemObject.name = a_prefab.name;
			itemObject.transform.SetParent(transform, true);
			m_item = itemObject.GetComponent<ItemObject>();
			m_item.playerScript = this;
			m_item.itemView = playerItemView;
			m_item.itemSmallView = playerItemSmallView;
			playerItemView.itemObject = m_item;
			playerItemSmallView.itemObject = m_item as CountableItemObject;
			m_PickingUpPermanentItem = true;
		}
		CountableItemObject countable = m_item as CountableItemObject;
		if (countable != null) {
			countable.actualCount = Mathf.Min(countable.actualCount + a_count, countable.maxItemCount);
		}
		m_item.UpdateView();
		if (onPickupItem != null) {
			onPickupItem(m_item);
		}
	}

	public void detachItem() {
		if (m_item == null) {
			return;
		}
		ItemObject item = m_item;
		m_item = null;
		m_PickingUpPermanentItem = false;
		playerItemView.itemObject = null;
		playerItemView.updateView();
		playerItemSmallView.itemObject = null;
		playerItemSmallView.updateView();
		Destroy(item.gameObject);
		if (onDetachItem != null) {
			onDetachItem(item);
		}
	}

	/// <summary>
	/// Leaves the held item on the ground as its collectable, with the count still held.
	/// </summary>
	public void dropItem() {
		CountableItemObject countable = m_item as CountableItemObject;
		if (countable != null && !string.IsNullOrEmpty(countable.collectiblePrefab) && countable.actualCount > 0) {
			FindObjectOfType<ItemGenerator>().generateItem(countable.collectiblePrefab, transform.position, countable.actualCount);
		}
		detachItem();
	}

	public bool hasItemAttached() {
		return m_item != null;
	}

	public bool hasItemAttached(string a_itemName) {
		return m_item != null && m_item.name == a_itemName;
	}

	public override void FixedUpdate() {
		if (!m_frozen) {
			base.FixedUpdate();
		}
	}

	void Update() {
		// While shot, dying or dead the hit owns the body and the animations.
		if (!isReactive()) {
			stopJetpack();
			return;
		}
		bool control = playerManager.getCurrentState() == ConstantDefs._MATCH_MAKING_STATES.IN_GAME
			&& !playerManager.paused && !preventControlHandling && !m_frozen;

		updateMeleeTarget();
		processRun(control);
		if (control) {
			processJump();
			processShoot();
		} else {
			stopJetpack();
		}
		if (m_jetpacking) {
			processJetpack();
		}
		if (!bypassAnimation && !m_frozen) {
			updateAnimation();
		}
	}

	/// <summary>
	/// The melee target is whatever shootable the body touches on its facing side.
	/// </summary>
	private void updateMeleeTarget() {
		int side = (int)(m_FacingDirection == 1 ? Direction.RIGHT : Direction.LEFT);
		GameObject other = m_CollisionObjects[side];
		currentMeleeTarget = (other != null && m_CollisionDistances[side] <= ConstantDefs.MELEE_DETECTION_DISTANCE) ? other.GetComponentInParent<ShootableScript>() : null;
	}

	private void processRun(bool a_control) {
		float amount = a_control ? rightKeyAmount() - leftKeyAmount() : 0f;
		if (invertXAxis) {
			amount = -amount;
		}
		if (Mathf.Abs(amount) >= ConstantDefs.ANALOG_DEVICE_MIN_DETECTION) {
			int direction = amount > 0f ? 1 : -1;
			if (direction != m_FacingDirection) {
				setPlayerDirection(direction);
			}
			m_currentSpeed = Mathf.Clamp(m_currentSpeed + _acceleration * Time.deltaTime, 0f, _maxSpeed * Mathf.Abs(amount));
		} else {
			// Proportional braking decays toward zero; Max keeps a large step from reversing, and
			// under a pixel a second the fighter is at rest.
			float braking = m_CollisionFlags[(int)Direction.BOTTOM] ? _braking : _air_braking;
			m_currentSpeed = Mathf.Max(0f, m_currentSpeed - braking * m_currentSpeed * Time.deltaTime);
			if (m_currentSpeed < 1f) {
				m_currentSpeed = 0f;
			}
		}
		m_Velocity.x = m_currentSpeed * m_FacingDirection;
	}

	/// <summary>
	/// Jump from the ground (down on a one-way ledge drops through it instead), one double jump in
	/// the air, and the jetpack while Jump stays held after the last press.
	/// </summary>
	private void processJump() {
		bool grounded = m_CollisionFlags[(int)Direction.BOTTOM];
		if (!preventJumpingKey && action1WasPressed()) {
			if (grounded) {
				if (downKeyPressed() && Mathf.Abs(rightKeyAmount() - leftKeyAmount()) < ConstantDefs.MIN_HORIZONTAL_VALUE_DOWNJUMP
					&& checkDirectionAgainstMask(m_oneWayCollisionLayerMask, Direction.BOTTOM)) {
					// The ledge is ignored until the body lands somewhere else.
					m_droppedLedge = m_CollisionObjects[(int)Direction.BOTTOM].GetComponent<Collider2D>();
					m_CollisionByPassedObjects.Add(m_droppedLedge);
				} else {
					m_jumpTime = Time.time;
					m_Velocity.y = PhysicsConstants.MAX_Y_VELOCITY_ASC;
					PlayAnimation(ConstantDefs.ANM_JUMPING_IMPULSE, false);
					m_soundManager.play(character.sound_jump);
				}
			} else if (!m_doubleJumped && !preventJetpacking) {
				m_doubleJumped = true;
				m_jumpTime = Time.time;
				stopJetpack();
				if (onDoublejump != null) {
					onDoublejump();
				}
			}
		}

		bool held = !preventJumpingKey && action1IsPressed();
		float delay = m_doubleJumped ? ConstantDefs.DOUBLEJUMP_TIME : ConstantDefs.TIME_JUMPBEFOREJETPACK;
		if (!m_jetpacking && held && !grounded && !preventJetpacking && Time.time - m_jumpTime >= delay) {
			m_jetpacking = true;
			m_smokeCounter = 0;
			jetpackSmoke.Play();
			m_soundManager.play(ConstantDefs.SOUND_JETPACK);
			if (onJetpackStart != null) {
				onJetpackStart();
			}
		} else if (m_jetpacking && (!held || preventJetpacking || grounded)) {
			stopJetpack();
		}
	}

	private void processJetpack() {
		m_Velocity.y = Mathf.Min(m_Velocity.y + jetpackForce * Time.deltaTime, PhysicsConstants.MAX_Y_VELOCITY_ASC);
		if (++m_smokeCounter >= jetpackSmokeFrameRate) {
			m_smokeCounter = 0;
			jetpackSmoke.Emit(1);
		}
	}

	/// <summary>
	/// Shoot hits the melee target when one touches the facing side, else fires the shotgun (not
	/// in melee-only games); either waits for the shotgun to be ready.
	/// </summary>
	private void processShoot() {
		if (action3WasPressed() && readyToFire && !preventShooting && !m_shieldHandler.isShielding) {
			if (currentMeleeTarget != null) {
				m_spriteHandler.PlayMeleeAnimation();
			} else if (!PermanentGameProperties.instance.CheckFlag(ConstantDefs.FLAG_ONLYMELEE)) {
				readyToFire = false;
				m_spriteHandler.PlayShootAnimation();
				Vibrate(ConstantDefs.VIB_SHOOT_INTENSITY, ConstantDefs.VIB_SHOOT_TIME);
				if (onShoot != null) {
					onShoot(this);
				}
			}
		}
	}

	private void updateAnimation() {
		// The jump impulse plays out before the air clips take over.
		if (_animatedSprite.IsPlaying(ConstantDefs.ANM_JUMPING_IMPULSE)) {
			return;
		}
		string clip;
		if (m_jetpacking) {
			clip = ConstantDefs.ANM_JETPACKING;
		} else if (!m_CollisionFlags[(int)Direction.BOTTOM]) {
			clip = m_Velocity.y > 0f ? ConstantDefs.ANM_JUMPING_ASCENDING : ConstantDefs.ANM_JUMPING_DESCENDING;
		} else if (m_currentSpeed > 0f) {
			clip = ConstantDefs.ANM_RUNNING;
		} else {
			clip = ConstantDefs.ANM_IDLE;
		}
		// Idle cuts no playing clip unless forced: the looping ones picked here (running, in the
		// air) give way to it; a clip played once runs out first.
		tk2dSpriteAnimationClip current = _animatedSprite.CurrentClip;
		PlayAnimation(clip, clip == ConstantDefs.ANM_IDLE && _animatedSprite.Playing && current.name != clip
			&& current.wrapMode != tk2dSpriteAnimationClip.WrapMode.Once);
	}

	protected override void processEnterCollision(GameObject a_Object, Direction a_Direction) {
		base.processEnterCollision(a_Object, a_Direction);
		if (a_Direction == Direction.BOTTOM) {
			touchGround();
		}
	}

	/// <summary>
	/// Landing ends the double jump, the jetpack and a drop through a ledge.
	/// </summary>
	protected virtual void touchGround() {
		m_CollisionByPassedObjects.Remove(m_droppedLedge);
		m_droppedLedge = null;
		m_doubleJumped = false;
		stopJetpack();
	}

	// The reads below answer "not pressed" for a figure with no action set, as the team panel's.
	public virtual float leftKeyAmount() {
		return m_Actions == null ? 0f : m_Actions.Left.Value;
	}

	public virtual float rightKeyAmount() {
		return m_Actions == null ? 0f : m_Actions.Right.Value;
	}

	public virtual float upKeyAmount() {
		return m_Actions == null ? 0f : m_Actions.Up.Value;
	}

	public virtual float downKeyAmount() {
		return m_Actions == null ? 0f : m_Actions.Down.Value;
	}

	public virtual bool leftKeyPressed() {
		return leftKeyAmount() >= ConstantDefs.ANALOG_DEVICE_MIN_DETECTION;
	}

	public virtual bool rightKeyPressed() {
		return rightKeyAmount() >= ConstantDefs.ANALOG_DEVICE_MIN_DETECTION;
	}

	public virtual bool upKeyPressed() {
		return upKeyAmount() >= ConstantDefs.ANALOG_DEVICE_MIN_DETECTION;
	}

	public virtual bool downKeyPressed() {
		return downKeyAmount() >= ConstantDefs.ANALOG_DEVICE_MIN_DETECTION;
	}

	public virtual bool action1IsPressed() {
		return m_Actions != null && m_Actions.Jump.IsPressed;
	}

	public virtual bool action1WasPressed() {
		return m_Actions != null && m_Actions.Jump.WasPressed;
	}

	public virtual bool action1WasReleased() {
		return m_Actions != null && m_Actions.Jump.WasReleased;
	}

	public virtual bool action2IsPressed() {
		return m_Actions != null && m_Actions.Shield.IsPressed;
	}

	public virtual bool action2WasPressed() {
		return m_Actions != null && m_Actions.Shield.WasPressed;
	}

	public virtual bool action2WasReleased() {
		return m_Actions != null && m_Actions.Shield.WasReleased;
	}

	public virtual bool action3IsPressed() {
		return m_Actions != null && m_Actions.Shoot.IsPressed;
	}

	public virtual bool action3WasPressed() {
		return m_Actions != null && m_Actions.Shoot.WasPressed;
	}

	public virtual bool action3WasReleased() {
		return m_Actions != null && m_Actions.Shoot.WasReleased;
	}

	public virtual bool action4WasPressed() {
		return m_Actions != null && m_Actions.Throw.WasPressed;
	}

	public virtual bool action4WasReleased() {
		return m_Actions != null && m_Actions.Throw.WasReleased;
	}

	public virtual bool leftTriggerIsPressed() {
		return m_Actions != null && m_Actions.LeftSuper.IsPressed;
	}

	public virtual bool leftTriggerWasPressed() {
		return m_Actions != null && m_Actions.LeftSuper.WasPressed;
	}

	public virtual bool rightTriggerIsPressed() {
		return m_Actions != null && m_Actions.RightSuper.IsPressed;
	}

	public virtual bool rightTriggerWasPressed() {
		return m_Actions != null && m_Actions.RightSuper.WasPressed;
	}
}
