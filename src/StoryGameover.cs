using UnityEngine;

/// <summary>
/// Fight action: shows the story game-over menu after a lost story fight.
/// </summary>
public class StoryGameover : NEAction
{
	public override NEActionResult Update ()
	{
		return NEActionResult.SUCCESS;
	}

	public override void Stop ()
	{
		Object.FindObjectOfType<PlayerManager> ().StoryGameover ();
	}
}
