/*
 * Handles a player carrying the loot. startCarryingLoot blocks pickup, shooting and throwing,
 * attaches a score HUD and starts scoring, and stopCarryingLoot reverses each of these. While in
 * game and holding the loot, pressing action 4 starts a charge; releasing it throws a new Loot
 * object whose force and spin grow with hold time, optionally straight up or down. A damage hit
 * while holding throws the loot at full force.
 */
using UnityEngine;
using System.Collections;


public class LootHolderScript : MonoBehaviour {

    private PlayerControlScript playerScript;
    private ShootablePlayerScript shootableScript;
    private PlayerManager playerManager;
    private SoundManager   soundManager;

    public Vector3 minLaunchForce = new Vector3(200f, 140f, 0f);
    public Vector3 maxLaunchForce = new Vector3(600f, 240f, 0f);

    public float minLaunchRotation = -500f;
    public float maxLaunchRotation = -1000f;
    public float maxLaunchTime = 2f;

    private float startLaunchTime;
    /// <summary>
    /// Vertical-throw flags are sampled both at press (the pre flags) and at release; either sample
    /// being set makes the throw vertical.
    /// </summary>
    private bool keyDownPressed = false;
    private bool keyUpPressed = false;
    private bool preKeyDownPressed = false;
    private bool preKeyUpPressed = false;
    private Transform lootHUD;
    private LootHUDHandler lootHUDHandler;
    private float scoreSpeed;
    private float unscoreSpeed;


    void Awake()
    {
        playerManager = GameObject.Find("SceneManager").GetComponent<PlayerManager>();
        soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        playerScript = GetComponent<PlayerControlScript>();
        shootableScript = GetComponent<ShootablePlayerScript>();

        // A damage hit forces a throw through processHit.
        shootableScript.onDamageHit += processHit;
    }

    void LateUpdate()
    {
        if (playerManager.getCurrentState() == ConstantDefs._MATCH_MAKING_STATES.IN_GAME)
        {
            if (playerScript.isHoldingLoot && !playerScript.isDead() && !playerScript.isDying() && !playerScript.preventControlHandling)
            {
                if (playerScript.action4WasPressed())
                {
                    startLaunchTime = Time.time;
                    // Up or down counts only when neither left nor right is held.
                    preKeyDownPressed = playerScript.downKeyPressed() && !playerScript.leftKeyPressed() && !playerScript.rightKeyPressed();
                    preKeyUpPressed = playerScript.upKeyPressed() && !playerScript.leftKeyPressed() && !playerScript.rightKeyPressed();
                }
                if (playerScript.action4WasReleased())
                {
                    keyDownPressed = playerScript.downKeyPressed() && !playerScript.leftKeyPressed() && !playerScript.rightKeyPressed();
                    keyUpPressed = playerScript.upKeyPressed() && !playerScript.leftKeyPressed() && !playerScript.rightKeyPressed();

                    int playerDirection = playerScript.getPlayerDirection();
                    // Lerp clamps its t to 0..1, so the force grows over the first second held;
                    // for example, 0.5 s gives (400, 190, 0).
                    Vector3 launchForce = Vector3.Lerp(minLaunchForce, maxLaunchForce, Mathf.Clamp(Time.time - startLaunchTime, 0, maxLaunchTime));
                    // The torque grows the same way and is signed by facing: 0.5 s while facing -1
                    // gives 750.
                    float launchTorque = Mathf.Lerp(minLaunchRotation, maxLaunchRotation, Mathf.Clamp(Time.time - startLaunchTime, 0, maxLaunchTime)) * playerDirection;

                    // A vertical throw keeps the charged magnitude. Down is applied after up, so
                    // down wins when both flags are set.
                    if (keyUpPressed || preKeyUpPressed)
                    {
                        launchForce = Vector3.up * launchForce.magnitude;
                    }
                    if (keyDownPressed || preKeyDownPressed)
                    {
                        launchForce = Vector3.down * launchForce.magnitude;
                    }

                    // Mirrors x by facing; vertical throws have an x of 0 and are unaffected.
                    launchForce.Set(launchForce.x * playerDirection, launchForce.y, launchForce.z);

                    soundManager.play(SoundManager.SoundName.LootLaunch);

                    throwLoot(launchForce, launchTorque);

                }

                // Refreshes the HUD every frame from PlayerManager's loot score.
                lootHUDHandler.updateGauge(playerManager.GetLootScore(playerScript));
            }
        }
    }

    private void throwLoot(Vector3 launchForce, float launchTorque)
    {
        // The carrying state is cleared before the thrown copy of the loot is spawned.
        stopCarryingLoot();
        GameObject theLoot = ((GameObject)Instantiate(Resources.Load("Loot"), transform.position, Quaternion.identity));
        BoxCollider2D theColLoot = theLoot.GetComponent<BoxCollider2D>();
        // The loot ignores the thrower's collider so it does not hit them on launch;
        // cr_activateCollider turns collision back on after one second.
        Physics2D.IgnoreCollision(theColLoot, playerScript._collider);
        Rigidbody2D theLootRB = theLoot.GetComponent<Rigidbody2D>();
        // The loot spawns unrotated, so its local axes match world axes for this impulse.
        theLootRB.AddRelativeForce(launchForce, ForceMode2D.Impulse);
        theLootRB.AddTorque(launchTorque);
        StartCoroutine(cr_activateCollider(theColLoot));
    }

    private IEnumerator cr_activateCollider(Collider2D aCollider)
    {
        yield return new WaitForSeconds(1f);
        Physics2D.IgnoreCollision(aCollider, playerScript._collider, false);
    }

    public void startCarryingLoot()
    {
        playerScript.canPickupItem = false;
        playerScript.preventShooting = true;
        playerScript.isHoldingLoot = true;
        playerScript.canThrowItem = false;

        // The HUD spawns two units above the player and is parented to the player so it follows
        // them.
        lootHUD = ((GameObject)Instantiate(Resources.Load("LootHUD"), transform.position + Vector3.up * 2f, Quaternion.identity)).transform;
        lootHUD.parent = transform;
        lootHUDHandler = lootHUD.GetComponent<LootHUDHandler>();
        lootHUDHandler.numPlayer = playerScript.getPlayerNumber();
        playerManager.StartScoring(playerScript);
    }

    /// <summary>
    /// Clears the carrying state without spawning a thrown loot.
    /// </summary>
    public void processDamage(int damage, float direction)
    {
        Debug.Log("processDamage");
        stopCarryingLoot();
    }

    public void processHit(int damage, float direction)
    {
        Debug.Log("processHit");
        if (playerScript.isHoldingLoot)
        {
            // Uses maxLaunchForce with the x sign taken from direction, where zero counts as
            // negative, and a fixed torque of -600.
            throwLoot(new Vector3(maxLaunchForce.x * (direction > 0f ? 1 : -1), maxLaunchForce.y, 0f), -600f);
        }
    }

    public void Reset()
    {
        stopCarryingLoot();
    }

    public void stopCarryingLoot()
    {
        Debug.Log("StopCarryingLoot");
        // Stops scoring and restores the flags even when no loot is held, so it can be called
        // repeatedly.
        playerManager.StopScoring(playerScript);

        if (lootHUD!=null)
        {
            Destroy(lootHUD.gameObject);
        }

        playerScript.canPickupItem = true;
        playerScript.preventShooting = false;
        playerScript.isHoldingLoot = false;
        playerScript.canThrowItem = true;
    }
}
