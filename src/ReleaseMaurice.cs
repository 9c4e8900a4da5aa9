using UnityEngine;

/// <summary>
/// Tutorial action: plays the countdown after which the tutorial's opponent fights back, for the
/// final super attack step.
/// </summary>
public class ReleaseMaurice : NEAction
{
	public override NEActionResult Update ()
	{
		return NEActionResult.SUCCESS;
	}

	public override void Stop ()
	{
		Object.FindObjectOfType<PlayerManagerTutorial> ().releaseMaurice ();
	}
}
