/*
 * Plays a player as a computer opponent by feeding simulated button states to the input queries of
 * PlayerControlScript. Each CPUAction maps to a CPUKey; coroutines press and release these keys a
 * frame late and raise one-frame WasPressed and WasReleased edges. While in game, FixedUpdate
 * drops dead or inactive targets. It then picks a new one in findNextTarget, weighted by life,
 * super gauge, game mode and the per-level probability tables, and asks the Seeker for a path.
 * Walk steps along the path's waypoints, and processReachWaypoint turns the offset to each
 * waypoint into direction and action key presses. Damage events and side collisions trigger
 * counters and attacks.
 */
using UnityEngine;
using System.Collections;
using Pathfinding;
using AdvancedInspector;
using System;
using System.Collections.Generic;

public enum CPUAction{
    Left,
    Right,
    Action1,
    Action2,
    Action3,
    Action4,
    Up,
    Down,
    LeftBumper,
    RightBumper
}
/// <summary>
/// Virtual button state. IsPressed is the held level; WasPressed and WasReleased are one-frame
/// edges set by the press and release coroutines.
/// </summary>
[Serializable]
public class CPUKey{
    bool isPressed;
    bool wasPressed;
    bool wasReleased;
    public CPUKey(){
        isPressed = false;
        wasPressed = false;
        wasReleased = false;
    }

    public bool IsPressed{ 
        get { return isPressed; }
        set { 
            isPressed = value;
        }
    }
   
    public bool WasPressed{ 
        get { return wasPressed; }
        set { wasPressed = value; }
    }
    public bool WasReleased{
        get { return wasReleased; }
        set { wasReleased = value; }
    }
}


public class PlayerCPUControlScript : PlayerControlScript {
    /// <summary>
    /// Serializable dictionary from each CPUAction to its key state; Awake fills it with one entry
    /// per enum value.
    /// </summary>
    [Serializable]
    public class KeyDictionary : UDictionary<CPUAction, CPUKey>{}

    /// <summary>
    /// Difficulty tables indexed by (int)m_level, so m_level must be 0 to 2. Most are percentage
    /// thresholds compared with Random.Range rolls. For example, RUNAWAY_PROBABILITY at level 0
    /// flees when an integer roll of 0–99 is at most 40, which is 41%.
    /// </summary>
    public static float[] RUNAWAY_PROBABILITY           = new float[]{ 40f, 70f, 90f };
    public static float[] SHOOT_PROBABILITY             = new float[]{ 75f, 50f, 25f };
    public static float[] GOFOR_PLAYER_LIFEMODIFIER     = new float[]{ 0.7f, 0.85f, 1f };
    public static float[] ITEM_PROBABILITY              = new float[]{ 80f, 70f, 60f };

    /// <summary>
    /// SUPER and COUNTER are high thresholds checked against float rolls, so triggering is rare.
    /// COUNTERLAG is the upper bound in seconds of the counter's follow-up delay, and BUBBLELAG is
    /// the matching delay bound for the bubble table.
    /// </summary>
    public static float[] SUPER_PROBABILITY             = new float[]{ 99.9f, 99.6f, 99.3f };
    public static float[] COUNTER_PROBABILITY           = new float[]{ 99.2f, 97f, 93.5f };
    public static float[] COUNTERLAG_PROBABILITY        = new float[]{ 1.2f, 0.9f, 0.7f };
    public static float[] SUPERSHOT_PROBABILITY         = new float[]{ 5f, 30f, 50f };

    public static float[] BUBBLE_PROBABILITY            = new float[]{ 95f, 70f, 50f };
    public static float[] BUBBLELAG_PROBABILITY         = new float[]{ 0.65f, 0.45f, 0.35f };

    /// <summary>
    /// Time.time after which Walk requests a fresh path; recalculatePath sets it 1 to 3 seconds
    /// ahead.
    /// </summary>
    private float nextRepath;
    private float repathRate = 2f;
    private bool doubleJumpCooldown;

    /** The AI will try to follow/move towards this target.
	 * It can be a point on the ground where the enemy is running to, a collectable, the player.
	 */
	public Transform m_target;
    /// <summary>
    /// What the AI turns to face. It is usually the target itself, but the player root when
    /// m_target is an aim point on that player.
    /// </summary>
    public Transform m_targetLookingAt;
	/** Serialized list containing all key bindings used by this script.
	  */
	public KeyDictionary m_keys;
	  
    /** Current path which is followed */
	protected Path path;
    /// <summary>
    /// Path-finding component from the Pathfinding namespace; Awake hooks its callbacks.
    /// </summary>
    Seeker m_seeker;

    int currentWaypointIndex;
    Vector3 currentWaypoint;
    private readonly WaitForEndOfFrame m_waitFrame = new WaitForEndOfFrame();
    /// <summary>
    /// Counts Walk calls in which the distance to the waypoint changed by less than 2. Reaching
    /// MAX_REACH_FRAMES drops the path and picks another target.
    /// </summary>
    public int m_reachWathdog = 0;
    private int MAX_REACH_FRAMES = 100;
    /// <summary>
    /// Distance to the waypoint from the previous Walk call, used to detect being stuck.
    /// </summary>
    float oldDistance = -1f;
    ShootCPUDetection m_shootCPU;
    bool m_pause;
    bool forceRecalculate;
    bool keepTheLoot;
    /// <summary>
    /// Holds positions picked for fleeing, so a point can be used as a path target.
    /// </summary>
    Transform m_dummyTarget;

    /// <summary>
    /// Simulated keys are digital, so each axis amount is 1 when held and 0 otherwise.
    /// </summary>
    public override float leftKeyAmount()
    {
        return leftKeyPressed() ? 1f : 0f;
    }
    public override float rightKeyAmount()
    {
        return rightKeyPressed() ? 1f : 0f;
    }
    public override float upKeyAmount()
    {
        return upKeyPressed() ? 1f : 0f;
    }
    public override float downKeyAmount()
    {
        return downKeyPressed() ? 1f : 0f;
    }
    public override bool action1WasReleased()
    {
        return m_keys[CPUAction.Action1].WasReleased;
    }
    public override bool action1WasPressed()
    {
        return m_keys[CPUAction.Action1].WasPressed;
    }
    public override bool action4WasReleased()
    {
        return m_keys[CPUAction.Action4].WasReleased;
    }
    public override bool action4WasPressed()
    {
        return m_keys[CPUAction.Action4].WasPressed;
    }
    public override bool action1IsPressed()
    {
        return m_keys[CPUAction.Action1].IsPressed;
    }

    public override bool action3IsPressed()
    {
        return m_keys[CPUAction.Action3].IsPressed;
    }
    public override bool action3WasReleased()
    {
        return m_keys[CPUAction.Action3].WasReleased;
    }
    public override bool leftKeyPressed()
    {
        return m_keys[CPUAction.Left].IsPressed;
    }
    public override bool rightKeyPressed()
    {
        return m_keys[CPUAction.Right].IsPressed;
    }
    public override bool downKeyPressed()
    {
        return m_keys[CPUAction.Down].IsPressed;
    }
    public override bool upKeyPressed()
    {
        return m_keys[CPUAction.Up].IsPressed;
    }
    public override bool action3WasPressed()
    {
        return m_keys[CPUAction.Action3].WasPressed;
    }
    public override bool leftTriggerIsPressed()
    {
        return m_keys[CPUAction.LeftBumper].IsPressed;
    }
    public override bool rightTriggerIsPressed()
    {
        return m_keys[CPUAction.RightBumper].IsPressed;
    }
    public override bool leftTriggerWasPressed()
    {
        return m_keys[CPUAction.LeftBumper].WasPressed;
    }
    public override bool rightTriggerWasPressed()
    {
        return m_keys[CPUAction.RightBumper].WasPressed;
    }
    public override bool action2IsPressed()
    {
        return m_keys[CPUAction.Action2].IsPressed;
    }
    public override bool action2WasPressed()
    {
        return m_keys[CPUAction.Action2].WasPressed;
    }
    public override bool action2WasReleased()
    {
        return m_keys[CPUAction.Action2].WasReleased;
    }

    void clearTarget()
    {
        m_target = null;
        m_targetLookingAt = null;
    }

    void unPause()
    {
        m_pause = false;
    }

    /// <summary>
    /// Acts only in the IN_GAME state while the body is reactive. A target that is inactive or
    /// whose player is dead is dropped. When there is no target, a 24% roll (above 75 of 0–99),
    /// taken only when m_CollisionFlags[2] is set, pauses for 0.25–1 s before choosing.
    /// forceRecalculate makes the step after that pause choose at once and not roll again.
    /// </summary>
    public override void FixedUpdate()
    {
        base.FixedUpdate();

        if (playerManager.getCurrentState() == ConstantDefs._MATCH_MAKING_STATES.IN_GAME && shootablePlayerScript.isReactive())
        {
            if (m_target != null)
            {
                if (!m_target.gameObject.activeInHierarchy
                   || (m_target.GetComponentInParent<PlayerControlScript>() != null
                        && m_target.GetComponentInParent<PlayerControlScript>().isDead()))
                {
                    m_target = null;
                }
            }
            if (m_target == null && !m_pause)
            {
                if (!forceRecalculate && UnityEngine.Random.Range(0, 100) > 75 && m_CollisionFlags[2])
                {
                    m_pause = true;
                    forceRecalculate = true;
                    Invoke("unPause", UnityEngine.Random.Range(0.25f, 1f));
                    return;
                }
                forceRecalculate = false;
                findNextTarget();
                recalculatePath();
            }
            Walk();
            checkForSuper();
        }
    }

    /// <summary>
    /// Keep-the-loot mode asks the manager for a loot status first: -1 hunts the opponent holding
    /// the loot, 0 goes for the loot item, and 2 flees to a point far from the opponents. Any other
    /// status falls through to the normal choice.
    /// </summary>
    void findNextTarget()
    {
        bool done = false;

        //If keep the loot, give priority to that
        if (keepTheLoot)
        {
            PlayerControlScript scriptRef = null;

            int status = (playerManager as PlayerManager).GetLootStatus(this, ref scriptRef);
            switch (status)
            {
                case -1: // Player had loot, so go eliminate
                    m_target = scriptRef.transform;
                    m_targetLookingAt = m_target;
                    done = true;
                    break;
                case 0: // No loot, so go for loot
                    m_target = GameObject.FindObjectOfType<LootItem>().transform;
                    m_targetLookingAt = m_target;
                    done = true;
                    break;
                case 2: // Stay away fom player
                    m_dummyTarget.position = GameObject.FindObjectOfType<GameZoneManager>().generateRandomPointFarFromOther((playerManager as PlayerManager).GetOpponentMassCenter(this), 200);
                    m_target = m_dummyTarget;
                    m_targetLookingAt = m_target;
                    done = true;
                    break;
            }
        }
        if (!done)
        {

            // Below 10% life, the bot may flee. Otherwise it looks for pickups when life is under
            // 25%, or when a 0–99 roll beats life% × modifier. For example, at 60% life on level
            // 0, 60 × 0.7 = 42, so a roll of 43 or more, about 57%, goes to pickups.
            if (lifeGaugeManager.getGaugeRatio() < 0.1f
                && UnityEngine.Random.Range(0, 100) <= RUNAWAY_PROBABILITY[(int)m_level])
            {
                m_dummyTarget.position = GameObject.FindObjectOfType<GameZoneManager>().generateRandomPointFarFromOther((playerManager as PlayerManager).GetOpponentMassCenter(this), 200);
                m_target = m_dummyTarget;
                m_targetLookingAt = m_target;
            }
            else if (lifeGaugeManager.getGaugeRatio() < 0.25f
                || UnityEngine.Random.Range(0, 100) > lifeGaugeManager.getGaugeRatio() * 100f * GOFOR_PLAYER_LIFEMODIFIER[(int)m_level])
            {
                // Search for heart, if lower than 50%
                HeartCollectableItem o = lifeGaugeManager.getGaugeRatio() < 0.5f
                    ? GameObject.FindObjectOfType<HeartCollectableItem>() : null;
            
                // Hearts are searched for only below 50% life. Without one, a random collectable
                // is chosen when a roll beats ITEM_PROBABILITY (level 0: above 80, 19%).
                // Otherwise, a roll above half that (above 40, 59%) picks a zombie, or a crate if
                // there is no zombie manager, aiming at its "CPUAim" child.
                if (o != null)
                {
                    m_target = o.transform;
                    m_targetLookingAt = m_target;
                }
                else
                {   
                    // Search for an item
                    CollectableItemScript[] itemList = GameObject.FindObjectsOfType<CollectableItemScript>();
                    CollectableItemScript item = (itemList == null || itemList.Length == 0) ? null : itemList[UnityEngine.Random.Range(0, itemList.Length)];

                    // Select randomly between Item and another target
                    if (item != null && UnityEngine.Random.Range(0, 100) > ITEM_PROBABILITY[(int)m_level])
                    {
                        // Choose the chest
                        m_target = item.transform;
                        m_targetLookingAt = m_target;
                    }
                    else if (UnityEngine.Random.Range(0, 100) > ITEM_PROBABILITY[(int)m_level] / 2f)
                    {

                        if (ZombieManagerScript.instance != null)
                        {
                            // Choose the zombie
                            Transform zombie = ZombieManagerScript.instance.GetRandomZombie(); 
                            m_target = (zombie == null) ? null : zombie.FindChild("CPUAim");
                            m_targetLookingAt = m_target;
                        }
                        else {
                            // Choose the crate
                            Transform crate = CrateGenerator.instance.GetRandomCrate();
                            m_target = (crate == null) ? null : crate.FindChild("CPUAim");
                            m_targetLookingAt = m_target;
                        }
                    }

                    // Select random player if nothing selected
                    if (m_target == null)
                    {
                        // Select a random player
                        PlayerControlScript player = (playerManager as PlayerManager).GetRandomOpponent(playerNumber);
                        // Fallback: aim at a random opponent's jetpack "CPUAim" point while facing
                        // the opponent's root. This runs only if m_target is still null, which is
                        // the case when FixedUpdate calls in.
                        m_target = (player == null) ? null : player.transform.FindChild("Sprite/Jetpack/CPUAim");
                        m_targetLookingAt = (player == null) ? null : player.transform;
                    }
                }
            }
            else
            {
                // Select a random player
                PlayerControlScript player = (playerManager as PlayerManager).GetRandomOpponent(playerNumber);
                m_target = (player == null) ? null : player.transform.FindChild("Sprite/Jetpack/CPUAim");
                m_targetLookingAt = (player == null) ? null : player.transform;
            }
        }

        if (m_target != null)
        {
            // Clears any held keys from the previous target so stale movement does not carry over.
            ReleaseAllKeys();
        }
    }

    /// <summary>
    /// Checked every fixed step while the super gauge is full. A float roll above 99.9 (level 0)
    /// fires about 0.1% of steps; level 2 (above 99.3) fires about 0.7%. Both bumpers are pressed
    /// together.
    /// </summary>
    void checkForSuper()
    {
        // Check if super should be used
        if (superGaugeManager.isFull()
            && UnityEngine.Random.Range(0f, 100f) > SUPER_PROBABILITY[(int)m_level])
        {
            PressKey(CPUAction.LeftBumper, 0.5f);
            PressKey(CPUAction.RightBumper, 0.2f);
        }
    }

    /// <summary>
    /// Runs on every damage hit when the super gauge is at least half full. The roll starts at 100
    /// minus current life, so less life means better odds. For example, at gauge_current 10 the
    /// roll is 90–100, and level 0 needs at least 99.2, an 8% chance. At gauge_current 100 that
    /// chance is 0.8%.
    /// </summary>
    void checkForCounter(int damage, float direction)
    {
        if (superGaugeManager.getGaugeRatio() >= 0.5f
            && UnityEngine.Random.Range(100f - lifeGaugeManager.gauge_current, 100f) >= COUNTER_PROBABILITY[(int)m_level])
        {
            PressKey(CPUAction.LeftBumper, 0.5f);
            PressKeyDelayed(UnityEngine.Random.Range(0.25f, COUNTERLAG_PROBABILITY[(int)m_level]), CPUAction.Action2, 0.2f);
        }
    }

    void processReachWaypoint()
    {
        if (!preventControlHandling)
        {
            // Check danger
            if (isReactive())
            {
                // In danger, or at low life with collision flags 1 and 3 both set, Action1 is
                // tapped twice, 0.1 s and 0.3 s from now.
                if (m_InDanger || (lifeGaugeManager.getGaugeRatio() < 0.25f && m_CollisionFlags[1] && m_CollisionFlags[3]))
                {
                    ReleaseKey(CPUAction.Down);
                    ReleaseKey(CPUAction.Action1);
                    PressKeyDelayed(0.1f, CPUAction.Action1, 0.1f);
                    PressKeyDelayed(0.3f, CPUAction.Action1, 0.1f);
                }
            }

            //Target in the right arc
            if (currentWaypoint.x > transform.position.x + 16)
            {
                PressRight();
            }
            //Target in the left arc
            else if (currentWaypoint.x < transform.position.x - 16)
            {
                PressLeft();
            }
            else
            {
                if(Mathf.Abs(currentWaypoint.y - transform.position.y) <= 8
                    && m_targetLookingAt.position.x > transform.position.x && m_FacingDirection == -1)
                {
                    PressRight();
                }
                else
                    if(Mathf.Abs(currentWaypoint.y - transform.position.y) <= 8
                    && m_targetLookingAt.position.x < transform.position.x && m_FacingDirection == 1)
                {
                    PressLeft();
                }
                else
                {
                    ReleaseKey(CPUAction.Left);
                    ReleaseKey(CPUAction.Right);
                }
            }

            //If the item is up and jumpingSpeed is bigger than jumping distance
            if (currentWaypoint.y > transform.position.y + 300 && !preventJumpingKey && !preventJetpacking)
            {
                performDoubleJump();
            }
            else if (currentWaypoint.y > transform.position.y + 24 && !preventJumpingKey && !preventJetpacking)
            {
                ReleaseKey(CPUAction.Down);
                PressKey(CPUAction.Action1);
            }
            else if (currentWaypoint.y + 16 < transform.position.y && m_CollisionFlags[2] && checkDirectionAgainstMask(m_oneWayCollisionLayerMask, Direction.BOTTOM))
            {
                ReleaseKey(CPUAction.Action1);
                PressKey(CPUAction.Down, 1f);
                PressKeyDelayed(0.15f, CPUAction.Action1, 0.25f);
            }
            else if (currentWaypoint.y + 16 < transform.position.y && currentWaypoint.x < transform.position.x + 32 && currentWaypoint.x > transform.position.x - 32)
            {
                ReleaseKey(CPUAction.Action1);
                PressDown();
            }
            else
            {
                ReleaseKey(CPUAction.Down);
                ReleaseKey(CPUAction.Action1);
            }
        }
    }

    /// <summary>
    /// Repeats the target choice up to 20 times while it keeps returning a_Target. If every attempt
    /// returns it, the old target stays.
    /// </summary>
    void findOtherTarget(Transform a_Target)
    {
        int counter = 20;
        do
        {
            findNextTarget();
        } while (m_target == a_Target && --counter > 0);
    }

    /// <summary>
    /// Releases the opposite direction first so the two keys are never held together; PressRight,
    /// PressUp and PressDown follow the same rule.
    /// </summary>
    public void PressLeft()
    {
        ReleaseKey(CPUAction.Right);
        PressKey(CPUAction.Left);
    }
    public void PressRight()
    {
        ReleaseKey(CPUAction.Left);
        PressKey(CPUAction.Right);
    }
    public void PressUp()
    {
        ReleaseKey(CPUAction.Down);
        PressKey(CPUAction.Up);
    }
    public void PressDown()
    {
        ReleaseKey(CPUAction.Up);
        PressKey(CPUAction.Down);
    }

    public override void Awake()
    {
        base.Awake();

        // The cast from 0 to count-1 covers every CPUAction because the enum declares no explicit
        // values. The input overrides index this dictionary, so every key must exist.
        m_keys = new KeyDictionary();
        int count = System.Enum.GetNames(typeof(CPUAction)).Length;
        for (int i = 0; i < count; i++)
        {
            m_keys.Add((CPUAction)(i), new CPUKey());
        }

        Transform shellGenerationPoint = transform.FindChild("Sprite/Shotgun/ShellGenerationPoint");
        // Spawns the "CPUDetection" resource at the shell generation point and parents it there so
        // it moves with the shotgun.
        GameObject detection = (GameObject)Instantiate(Resources.Load("CPUDetection"), shellGenerationPoint.position, Quaternion.identity);
        detection.transform.SetParent(shellGenerationPoint);

        m_seeker = GetComponentInChildren<Seeker>();
        GetComponent<ShootablePlayerScript>().onDamageHit += checkForCounter;

        keepTheLoot = PermanentGameProperties.instance.GetValue("mode", false).Equals("KEEP_THE_LOOT");

        // A bare GameObject serves as the flee target that findNextTarget moves around.
        GameObject dummy = new GameObject();
        m_dummyTarget = dummy.transform;
        m_seeker.pathCallback += OnPathCallback;
    }

    protected override void touchGround()
    {
        // Releases Action1 on landing so a held jump does not carry into the next move.
        base.touchGround();

        ReleaseKey(CPUAction.Action1);
    }
    /// <summary>
    /// Without a duration, the key stays held until ReleaseKey is called.
    /// </summary>
    public void PressKey(CPUAction a_key)
    {
        if (!m_keys[a_key].IsPressed)
        {
            PressKey(a_key, -1f);
        }
    }

    /// <summary>
    /// Presses the a_key key for a period of time.
    /// </summary>
    /// <param name="a_key">Key to be pressed.</param>
    /// <param name="a_time">Time to be pressed. Pass -1f for pressing it indefinitely</param>
    public void PressKey(CPUAction a_key, float a_time)
    {
        if (!m_keys[a_key].IsPressed)
        {
            StartCoroutine(cr_pressKey(a_key, a_time));
        }
    }
    /// <summary>
    /// Presses the a_key key for a period of time, after a delay.
    /// </summary>
    /// <param name="a_timeDelay">Delay before the key is pressed.</param>
    /// <param name="a_key">Key to be pressed.</param>
    /// <param name="a_time">Time to be pressed. Pass -1f for pressing it indefinitely</param>
    public void PressKeyDelayed(float a_timeDelay, CPUAction a_key, float a_time)
    {
        StartCoroutine(cr_pPressKeyDelayed(a_timeDelay, a_key, a_time));
    }

    /// <summary>
    /// Always starts after the delay, even if the key state changed meanwhile; PressKey then skips
    /// it if the key is already held.
    /// </summary>
    IEnumerator cr_pPressKeyDelayed(float a_timeDelay, CPUAction a_key, float a_time)
    {
        yield return new WaitForSeconds(a_timeDelay);
        PressKey(a_key, a_time);
    }

    /// <summary>
    /// Presses the a_key key for a period of time.
    /// </summary>
    /// <param name="a_key">Key to be pressed.</param>
    /// <param name="a_time">Time to be pressed. Pass -1f for pressing it indefinitely</param>
    IEnumerator cr_pressKey(CPUAction a_key, float a_time)
    {
        // The press lands at the end of the frame, and WasPressed holds for one frame before
        // clearing. With a duration other than -1, the key is held until at least that many
        // seconds have passed and then released.
        if (!m_keys[a_key].IsPressed)
        {
            yield return m_waitFrame;
            m_keys[a_key].IsPressed = true;
            m_keys[a_key].WasPressed = true;
            yield return m_waitFrame;
            m_keys[a_key].WasPressed = false;

            if (a_time != -1)
            {
                float startTime = Time.time;
                while (Time.time - startTime < a_time)
                {
                    yield return m_waitFrame;
                }
                ReleaseKey(a_key);
            }
        }
    }

    /// <summary>
    /// Each key goes through ReleaseKey, so only held keys start a release coroutine.
    /// </summary>
    public void ReleaseAllKeys()
    {
        foreach (CPUAction action in System.Enum.GetValues(typeof(CPUAction)))
        {
            ReleaseKey(action);
        }
    }

    /// <summary>
    /// Releases the a_key key. (Sets it unpressed).
    /// </summary>
    public void ReleaseKey(CPUAction a_key)
    {
        if (m_keys[a_key].IsPressed)
        {
            StartCoroutine(cr_releaseKey(a_key));
        }
    }

    /// <summary>
    /// Like the press, the release lands at the end of the frame and leaves WasReleased set for one
    /// frame.
    /// </summary>
    IEnumerator cr_releaseKey(CPUAction a_key)
    {
        if (m_keys[a_key].IsPressed)
        {
            yield return m_waitFrame;
            m_keys[a_key].IsPressed = false;
            m_keys[a_key].WasReleased = true;
            yield return m_waitFrame;
            m_keys[a_key].WasReleased = false;
        }
    }

    private void resetPath()
    {
        // Paths are claimed by this script; releasing the claim before dropping the reference
        // returns it to the path library.
        if (path != null) path.Release(this, false);
        path = null;
    }

    void recalculatePath()
    {
        if (m_target != null)
        {
            // The repath interval is scaled by a random factor of 0.5 to 1.5, so with repathRate 2
            // the next request comes 1 to 3 seconds later.
            nextRepath = Time.time + repathRate * (UnityEngine.Random.value + 0.5f);
            startPathCalculation(m_target.position);
        }
    }

    void startPathCalculation(Vector3 a_position)
    {
        m_seeker.StartPath(transform.position, a_position, OnPathComplete);
    }

    /// <summary>
    /// Called for every path the seeker finishes. A result that isn't the current path releases the
    /// current one.
    /// </summary>
    private void OnPathCallback(Pathfinding.Path p)
    {
        if (path != null && p != path)
        {
            resetPath();
        }
    }

    /// <summary>
    /// On success, the new path replaces and claims over the old one, and following restarts at
    /// waypoint 0. On error, the target is cleared so FixedUpdate picks another one.
    /// </summary>
    protected void OnPathComplete(Path p)
    {
        if (!p.error)
        {
            resetPath();

            path = p;
            path.Claim(this);

            m_reachWathdog = 0;
            currentWaypointIndex = 0;
        }
        else {
            m_reachWathdog = 0;
            path = null;
            m_pause = false;
            m_target = null;
        }
    }


    public void Walk()
    {
            // Get new path
            if (Time.time >= nextRepath)
            {
                recalculatePath();
            }

            if (path == null || m_target == null)
            {
                return;
            }

        // Vector2.Distance drops z, so progress is measured in the 2D plane only.
        if (path.vectorPath != null && path.vectorPath.Count != 0)
        {
                currentWaypoint = path.vectorPath[currentWaypointIndex];
                processReachWaypoint();

            float distanceToGo = Vector2.Distance(currentWaypoint, transform.position);
            // Stuck detection: the watchdog grows while the distance barely changes. After 100
            // such calls, or when bumping a "Player" object in collision slot 0, the path is
            // dropped and a different target is chosen.
            if (Mathf.Abs(oldDistance - distanceToGo) < 2f)
            {
                m_reachWathdog++;
                if (m_reachWathdog >= MAX_REACH_FRAMES || (m_CollisionFlags[0] && m_CollisionObjects[0].CompareTag("Player")))
                {
                    m_reachWathdog = 0;
                    path = null;
                    m_pause = false;
                    findOtherTarget(m_target);
                    recalculatePath();
                    return;
                }
            }
            // Within 32 units, the waypoint counts as reached. The last waypoint, or being within
            // 16 units of the target itself, ends the trip and clears the target so FixedUpdate
            // chooses again. Otherwise the next waypoint is taken and the watchdog resets.
            if (distanceToGo <= 32)
            {
                    //Reached destination?
                    if (currentWaypointIndex == path.vectorPath.Count - 1 || Vector2.Distance(transform.position, m_target.position) < 16)
                    {
                        m_target = null;
                        path = null;
                        
                        return;
                    }
                    else
                    {
                        currentWaypointIndex++;
                        m_reachWathdog = 0;

                        currentWaypoint = path.vectorPath[currentWaypointIndex];
                    }
            }
            oldDistance = distanceToGo;
        }
    }

    /// <summary>
    /// Unlike findNextTarget, this aims at the opponent's root transform and requests a path at
    /// once.
    /// </summary>
    public void TargetPlayer()
    {
        // Select a random player
        PlayerControlScript player = (playerManager as PlayerManager).GetRandomOpponent(playerNumber);
        m_target = (player == null) ? null : player.transform;
        m_targetLookingAt = m_target;
        recalculatePath();
    }

    protected override void processEnterCollision(GameObject a_Object, Direction a_Direction)
    {
    	base.processEnterCollision(a_Object, a_Direction);
        
    	// A side contact with an opposing player, with a "Player"-tagged object that has a
    	// ShootablePlayerScript but no PlayerControlScript, or with a crate triggers Action3. The
    	// release comes first so the delayed 0.2 s press makes a fresh WasPressed edge.
    	if(a_Direction == Direction.LEFT || a_Direction == Direction.RIGHT)
    	{
    		if(a_Object.CompareTag("Player"))
    		{
				PlayerControlScript pcs =  a_Object.GetComponentInParent<PlayerControlScript>();
				if(pcs != null)
				{
		            if (!(playerManager as PlayerManager).AreOnSameTeam(pcs, this))
		            {
		                ReleaseKey(CPUAction.Action3);
		                PressKeyDelayed(0.15f, CPUAction.Action3, 0.2f);
		            }
				}
				else
				{
					// Zombie!
					ShootablePlayerScript sps = a_Object.GetComponentInParent<ShootablePlayerScript>();
					if(sps != null)
					{
						ReleaseKey(CPUAction.Action3);
		                PressKeyDelayed(0.15f, CPUAction.Action3, 0.2f);
					}
				}
    		}
    		else if(a_Object.CompareTag("Crate"))
    		{
    			ReleaseKey(CPUAction.Action3);
                PressKeyDelayed(0.15f, CPUAction.Action3, 0.2f);
    		}
    	}

    }

    /// <summary>
    /// Two Action1 taps 0.2 s apart make the double jump. The cooldown coroutine blocks another one
    /// for 5 to 8 seconds.
    /// </summary>
    void performDoubleJump()
    {
        if (!doubleJumpCooldown)
        {
            doubleJumpCooldown = true;
            ReleaseKey(CPUAction.Down);
            ReleaseKey(CPUAction.Action1);
            PressKeyDelayed(0.1f, CPUAction.Action1, 0.1f);
            PressKeyDelayed(0.3f, CPUAction.Action1, 0.1f);
            StartCoroutine(cr_performDoublejump());
        }
    }

    IEnumerator cr_performDoublejump()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 8f)); //Cooldown on double jump
        doubleJumpCooldown = false;
    }
}
