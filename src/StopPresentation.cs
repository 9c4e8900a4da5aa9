using UnityEngine;

/// <summary>
/// Fight action: ends the presentation of the fighters, which starts the countdown of the round.
/// </summary>
public class StopPresentation : NEAction
{
	public override NEActionResult Update ()
	{
		return NEActionResult.SUCCESS;
	}

	public override void Stop ()
	{
		Object.FindObjectOfType<PlayerManager> ().stopPresentation ();
	}
}
