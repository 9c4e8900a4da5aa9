/*
 * Trigger zone for a mine. When a boomerang, or a shootable crate, player or bird enters, it plays
 * the parent animator's "Mine_go" clip. It skips the mine's owner, and it skips a teammate when
 * the "FriendlyFire" setting is "0".
 */
using UnityEngine;

public class MineDetectionScript : MonoBehaviour {

    private tk2dSpriteAnimator spriteAnimator;
    private MineScript m_mine;
    private PlayerManager playerManager; 

	// Use this for initialization
	void Awake () 
    {
        playerManager = FindObjectOfType<PlayerManager>();
        m_mine = transform.GetComponentInParent<MineScript>();
        spriteAnimator = transform.GetComponentInParent<tk2dSpriteAnimator>();
        
	}
	
	void OnTriggerEnter2D(Collider2D collision)
    {
        ShootableScript shootableScript = collision.gameObject.GetComponentInParent<ShootableScript>();
        if (collision.gameObject.GetComponentInParent<BoomarangScript>() 
            || (shootableScript && (  shootableScript.gameObject.tag.Equals("Crate") || shootableScript.gameObject.tag.Equals("Player") || shootableScript.gameObject.tag.Equals("Bird"))))
        {
            // Only players get the owner and team checks; crates, birds and boomerangs always set
            // the mine off.
            PlayerControlScript playerScript = shootableScript == null ? null : shootableScript.GetComponent<PlayerControlScript>();

            if (playerScript != null && m_mine != null && m_mine.owner!=null )
            {
                // Friendly fire counts as off only when the stored value is exactly "0".
                if ( m_mine.owner == playerScript 
                    || ( PermanentGameProperties.instance.GetValue("FriendlyFire", false, null).Equals("0") && playerManager.AreOnSameTeam(m_mine.owner, playerScript)))
                {
                    return;
                }
            }


            spriteAnimator.Play("Mine_go");
        }

    }
}
