/*
 * Reacts to a player's double-jump event: it plays jetpack burst effects, sets upward velocity to
 * 475 and shows a trail for a short rise. Start must run for the handler to be subscribed.
 */
using System.Collections;
using UnityEngine;

public class DoublejumpHandler : MonoBehaviour
{
	private PlayerControlScript playerScript;

	private PlayerSpriteHandler spriteHandler;

	private SuperHandler superHandler;

	private void Start()
	{
		playerScript = GetComponent<PlayerControlScript>();
		spriteHandler = GetComponent<PlayerSpriteHandler>();
		superHandler = GetComponent<SuperHandler>();
		playerScript.onDoublejump += processDoubleJump;
	}

	public void processDoubleJump()
	{
		float y = 475f;
		spriteHandler.PlayAnimation("Burst");
		Transform light = transform.FindChild("Sprite/Jetpack/Sprite/Light");
		PoolManager.instance.InstantiatePooled("Pop", light.position + Vector3.back * 0.02f, Quaternion.identity, null);
		SoundManager.instance.play(61);
		// The burst is parented to the jetpack light so it follows it, and it is hidden when the
		// player sprite is fully transparent.
		Transform burst = PoolManager.instance.InstantiatePooled("Burst", light.position + Vector3.back * 0.02f, Quaternion.identity, light).transform;
		if (transform.FindChild("Sprite").GetComponent<tk2dSprite>().color.a == 0f)
		{
			burst.GetComponent<tk2dSprite>().color = Color.clear;
		}
		playerScript.jetpackSmoke.Emit(40);
		light.FindChild("Point light").GetComponent<FlashScript>().flash();
		playerScript.m_Velocity.y = y;
		StartCoroutine(cr_trail());
		if (playerScript.IsMainPlayer())
		{
			ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALDOUBLEJUMPS, 1);
		}
	}

	private IEnumerator cr_trail()
	{
		GetComponent<PlayerSpriteHandler>().showTrail();
		float startTime = Time.time;
		// The trail lasts until 0.25 × timeScale of game time passes or the player stops rising,
		// whichever comes first.
		while (Time.time - startTime < 0.25f * Time.timeScale && playerScript.m_Velocity.y > 0f)
		{
			yield return new WaitForEndOfFrame();
		}
		// The trail stays on while the level-2 super is running.
		if (!superHandler.isSuperLevel2Processing())
		{
			GetComponent<PlayerSpriteHandler>().hideTrail();
		}
	}
}
