/*
 * A power-down that hides player sprites. Perform picks the triggering player or, with at least
 * two sprite handlers and an even roll, every other living player, and makes them invisible.
 * Unperform restores every living player. FixedUpdate sometimes runs a short blink that briefly
 * shows the hidden players.
 */
using UnityEngine;
using System.Collections;

public class PowerDownInvisible : PowerDownGeneric
{
	/// <summary>
	/// True means the other players are targeted. It is set on each perform and reused by every
	/// later blink.
	/// </summary>
	bool modeA;

	PlayerSpriteHandler[] spriteHandlers;

	// Use this for initialization
	void Start () 
	{
		spriteHandlers = (PlayerSpriteHandler[])FindObjectsOfType (typeof(PlayerSpriteHandler));
	}

	protected override void performPowerdown()
	{
        modeA = spriteHandlers.Length > 1 && Random.Range(0, 100) > 49;
        setInvisible();
	}

	protected override void unperformPowerdown()
	{
        revertInvisible();
	}

    private void setInvisible() 
    {
        for (int i = 0; i < spriteHandlers.Length; i++)
        {
            PlayerControlScript otherPlayerControls = spriteHandlers[i].GetComponent<PlayerControlScript>();
            if (!otherPlayerControls.isDead())
            {
                // && binds tighter than ||, so this reads (modeA and not the player) or (not modeA
                // and the player).
                if (modeA && !otherPlayerControls.Equals(player) || !modeA && otherPlayerControls.Equals(player))
                {
                    spriteHandlers[i].setInvisible();
                }
            }
        }
    }

    private void revertInvisible() 
    {
        for (int i = 0; i < spriteHandlers.Length; i++)
        {
            PlayerControlScript otherPlayerControls = spriteHandlers[i].GetComponent<PlayerControlScript>();
            if (!otherPlayerControls.isDead())
            {
                spriteHandlers[i].revertInvisible();
            }
        }
    }

    void FixedUpdate() 
    {        
        // A float roll above 99.7 has a 0.3% chance per physics step; at 50 steps per second that
        // is about one blink every 6.7 s.
        if(Random.Range(0f, 100f) > 99.7f) 
        {
            StartCoroutine(cr_blink());
        }
    }

    IEnumerator cr_blink() 
    {
        // Shown for 0.1 s, hidden for 0.05 s, shown for 0.02 s, then hidden again.
        revertInvisible();
        yield return new WaitForSeconds(0.1f);
        setInvisible();
        yield return new WaitForSeconds(0.05f);
        revertInvisible();
        yield return new WaitForSeconds(0.02f);
        setInvisible();
    }
}
