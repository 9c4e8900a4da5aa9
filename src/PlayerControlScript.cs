using UnityEngine;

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
	public bool readyToFire;
	public bool bypassAnimation;
	public bool canPickupItem;
	public bool canThrowItem;
	public bool isHoldingLoot;
	public bool invertXAxis;
	public bool deathImpactFromLeft;
	public bool m_InDanger;
	public bool m_PickingUpPermanentItem;
	public bool preventControlHandling;
	public bool preventJetpacking;
	public bool preventJumpingKey;
	public bool preventShooting;

	protected PlayerManagerGeneric playerManager;
	protected ShootablePlayerScript shootablePlayerScript;
	protected int playerNumber;
	protected int m_FacingDirection;

	public event System.Action<Object> onShoot;
	public event System.Action<Object> onPickupItem;
	public event System.Action<Object> onDetachItem;
	public event System.Action onDoublejump;
	public event System.Action onJetpackStart;
	public event System.Action onJetpackStop;

	public void InitializeCharacter(Character a_character, int a_skin) {
		throw new System.NotImplementedException();
	}

	public void SetInputDevice(ActionSet a_actions) {
		throw new System.NotImplementedException();
	}

	public void setPlayerNumber(int a_number) {
		throw new System.NotImplementedException();
	}

	public int getPlayerNumber() {
		throw new System.NotImplementedException();
	}

	public void setPlayerDirection(int a_direction) {
		throw new System.NotImplementedException();
	}

	public int getPlayerDirection() {
		throw new System.NotImplementedException();
	}

	public bool IsMainPlayer() {
		throw new System.NotImplementedException();
	}

	public bool isFollowable() {
		throw new System.NotImplementedException();
	}

	public bool isDead() {
		throw new System.NotImplementedException();
	}

	public bool isDying() {
		throw new System.NotImplementedException();
	}

	public bool isReactive() {
		throw new System.NotImplementedException();
	}

	public void reset() {
		throw new System.NotImplementedException();
	}

	public void freeze() {
		throw new System.NotImplementedException();
	}

	public void unfreeze() {
		throw new System.NotImplementedException();
	}

	public void stopJetpack() {
		throw new System.NotImplementedException();
	}

	public void matchCurrentSpeedToBody() {
		throw new System.NotImplementedException();
	}

	public void ApplyHitVelocity(Vector3 a_force) {
		throw new System.NotImplementedException();
	}

	public int RegainHealth(int a_amount) {
		throw new System.NotImplementedException();
	}

	public void SetStatus(Status a_status) {
		throw new System.NotImplementedException();
	}

	public void PlayAnimation(string a_clip, bool a_forcePlay) {
		throw new System.NotImplementedException();
	}

	public void LaunchVictory() {
		throw new System.NotImplementedException();
	}

	public void ShowArrow() {
		throw new System.NotImplementedException();
	}

	public void HideArrow() {
		throw new System.NotImplementedException();
	}

	public void Vibrate(float a_intensity, float a_time) {
		throw new System.NotImplementedException();
	}

	public void StopVibration() {
		throw new System.NotImplementedException();
	}

	public ContactPoint2D getCurrentContactPoint() {
		throw new System.NotImplementedException();
	}

	public void attachItem(Object a_prefab, int a_count) {
		throw new System.NotImplementedException();
	}

	public void detachItem() {
		throw new System.NotImplementedException();
	}

	public void dropItem() {
		throw new System.NotImplementedException();
	}

	public bool hasItemAttached() {
		throw new System.NotImplementedException();
	}

	public bool hasItemAttached(string a_itemName) {
		throw new System.NotImplementedException();
	}

	protected virtual void touchGround() {
		throw new System.NotImplementedException();
	}

	public virtual float leftKeyAmount() {
		throw new System.NotImplementedException();
	}

	public virtual float rightKeyAmount() {
		throw new System.NotImplementedException();
	}

	public virtual float upKeyAmount() {
		throw new System.NotImplementedException();
	}

	public virtual float downKeyAmount() {
		throw new System.NotImplementedException();
	}

	public virtual bool leftKeyPressed() {
		throw new System.NotImplementedException();
	}

	public virtual bool rightKeyPressed() {
		throw new System.NotImplementedException();
	}

	public virtual bool upKeyPressed() {
		throw new System.NotImplementedException();
	}

	public virtual bool downKeyPressed() {
		throw new System.NotImplementedException();
	}

	public virtual bool action1IsPressed() {
		throw new System.NotImplementedException();
	}

	public virtual bool action1WasPressed() {
		throw new System.NotImplementedException();
	}

	public virtual bool action1WasReleased() {
		throw new System.NotImplementedException();
	}

	public virtual bool action2IsPressed() {
		throw new System.NotImplementedException();
	}

	public virtual bool action2WasPressed() {
		throw new System.NotImplementedException();
	}

	public virtual bool action2WasReleased() {
		throw new System.NotImplementedException();
	}

	public virtual bool action3IsPressed() {
		throw new System.NotImplementedException();
	}

	public virtual bool action3WasPressed() {
		throw new System.NotImplementedException();
	}

	public virtual bool action3WasReleased() {
		throw new System.NotImplementedException();
	}

	public virtual bool action4WasPressed() {
		throw new System.NotImplementedException();
	}

	public virtual bool action4WasReleased() {
		throw new System.NotImplementedException();
	}

	public virtual bool leftTriggerIsPressed() {
		throw new System.NotImplementedException();
	}

	public virtual bool leftTriggerWasPressed() {
		throw new System.NotImplementedException();
	}

	public virtual bool rightTriggerIsPressed() {
		throw new System.NotImplementedException();
	}

	public virtual bool rightTriggerWasPressed() {
		throw new System.NotImplementedException();
	}
}
