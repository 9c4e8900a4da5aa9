using UnityEngine;

/// <summary>
/// Tutorial action: runs a step of the tutorial (Jetpack, Shoot, MauriceShoot, Shield, End), which
/// unlocks what the learner may do next.
/// </summary>
public class ProcessTutorialEvent : NEAction
{
	public string m_event;

	public override NEActionResult Update ()
	{
		return NEActionResult.SUCCESS;
	}

	public override void Stop ()
	{
		Object.FindObjectOfType<PlayerManagerTutorial> ().ProcessEvent (m_event);
	}
}
