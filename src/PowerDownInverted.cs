/*
 * A power-down that inverts horizontal controls. On perform it targets either the triggering
 * player or, with two or more players and an even roll, every other player, skipping the dead and
 * dying. Targets get invertXAxis and CONFUSED status. Unperform clears both on every cached
 * player, dead or alive; the player list is cached once in Start.
 */
using UnityEngine;

public class PowerDownInverted : PowerDownGeneric
{
    private PlayerControlScript[] playerControls;

	void Start()
	{
		playerControls = (PlayerControlScript[])FindObjectsOfType (typeof(PlayerControlScript));
	}
	
	protected override void performPowerdown()
	{
        // Integer Random.Range(0, 100) returns 0..99, so "> 49" holds for 50 of 100 values,
        // exactly half.
        bool reverse = playerControls.Length > 1 && Random.Range(0, 100) > 49;
        for (int i = 0; i < playerControls.Length; i++)
        {
            if (!playerControls[i].isDead() && !playerControls[i].isDying())
            {                
                // player is the inherited triggering player; reverse picks everyone except them,
                // otherwise only them.
                if((reverse && !playerControls[i].Equals(player)) || (!reverse && playerControls[i].Equals(player)))
                {
                    playerControls[i].invertXAxis = true;
                    playerControls[i].SetStatus(Status.CONFUSED);
                }
            }
        }
	}
	
	protected override void unperformPowerdown()
	{
        for (int i = 0; i < playerControls.Length; i++)
        {
            playerControls[i].invertXAxis = false;
            playerControls[i].SetStatus(Status.NONE);
        }
	}
}
