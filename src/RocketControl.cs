/*
 * Added to the owning player by RocketScript.startControl. While left or right is held it rotates
 * the rocket's velocity at angleStep degrees per second, and releasing action 4 hands control back
 * through stopControl. Start counts a launched rocket for the main player outside demo mode.
 */
using UnityEngine;
using InControl;

public class RocketControl : MonoBehaviour
{
    [HideInInspector]
    public RocketScript rocketScript;

    InputDevice inputDevice;
    PlayerControlScript player;

    float angleStep = 200f;
	// Use this for initialization
	void Start () 
    {
        player = GetComponent<PlayerControlScript>();

		if (!PermanentGameProperties.instance.m_demo && player.IsMainPlayer())
		{
			ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALROCKETSLAUNCHED, 1);
		}
	}
	
	// Update is called once per frame
	void Update () 
    {
        bool leftPressed = player.leftKeyPressed();
        bool rightPressed = player.rightKeyPressed();
        bool actionReleased = player.action4WasReleased();

        if(leftPressed)
        {
            // At 200 degrees per second and 60 fps the velocity turns about 3.3 degrees per frame.
            // Rotating keeps the speed unchanged.
            rocketScript.body.velocity = (Vector2)(Quaternion.AngleAxis(angleStep*Time.deltaTime, rocketScript.transform.forward) * (Vector3)rocketScript.body.velocity);
        }
        if(rightPressed)
        {
		    rocketScript.body.velocity = (Vector2)(Quaternion.AngleAxis(-angleStep*Time.deltaTime, rocketScript.transform.forward) * (Vector3)rocketScript.body.velocity);

        }
        if(actionReleased)
        {
            rocketScript.stopControl();
        }
	}
}
