/*
 * Picks two different characters at random and registers them on Game as Sidekick1 and Sidekick2.
 */
using UnityEngine;

public class RandomCharacter : NEAction
{
	public override NEActionResult Update ()
	{
		return NEActionResult.SUCCESS;
	}
	
	public override void Start ()
	{
		int r1 = -1;

		do {
			// The integer Random.Range excludes its upper bound, so indices run from 1 to Length -
			// 2, and a draw of 4 is redrawn.
			r1 = Random.Range (1, CharacterCollection.instance.characters.Length - 1);
		} while (r1 == 4);

		// Register adds rather than replaces, so this key must not exist yet.
		GameStatusManager.instance.Register ("Sidekick1", CharacterCollection.instance.characters [r1]);

		int r2 = -1;
		
		do {
			r2 = Random.Range (1, CharacterCollection.instance.characters.Length - 1);
		} while (r2 == 4 || r2 == r1);

		GameStatusManager.instance.Register ("Sidekick2", CharacterCollection.instance.characters [r2]);

		Debug.Log ("Test : " + NEUtils.Interpret (m_scene.m_context, "[Game.Sidekick1.Id], [Game.Sidekick2.Id]"));
	}
}
