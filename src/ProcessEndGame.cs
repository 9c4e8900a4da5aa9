using UnityEngine;

/// <summary>
/// Fight action: goes on after a round, to the next round or, once the match is won, to the
/// screen of the mode.
/// </summary>
public class ProcessEndGame : NEAction
{
	public override NEActionResult Update ()
	{
		return NEActionResult.SUCCESS;
	}

	public override void Stop ()
	{
		Object.FindObjectOfType<PlayerManager> ().processEndGame ();
	}
}
