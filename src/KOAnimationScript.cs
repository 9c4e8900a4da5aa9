/*
 * Ends a knock-out animation: stop halts it, tells PlayerManager to kill the player only while the
 * match is in game, then destroys the whole root object.
 */
using UnityEngine;

public class KOAnimationScript : MonoBehaviour
{
    protected Animation anim;

	[HideInInspector]
	public int playerNumber;

    private PlayerManager playerManager;

    public PlayerControlScript killer;

    private void Awake ()
    {
        anim = GetComponent<Animation>();
        playerManager = GameObject.Find("SceneManager").GetComponent<PlayerManager>();
    }

	public void stop()
	{
        anim.Stop();
        if (playerManager.getCurrentState() == ConstantDefs._MATCH_MAKING_STATES.IN_GAME)
        {
            // The player dies here, when the animation ends, and killer is passed so PlayerManager
            // knows who scored.
            playerManager.killPlayer(playerNumber, true, killer);
        }
        Destroy(this.transform.root.gameObject);
	}

}
