/*
 * Sets Game's "Sidekick" variable to the character whose index SaveSidekick stored, with index 0
 * as the default.
 */
using UnityEngine;

public class LoadSidekick : NEAction
{
	public override NEActionResult Update ()
	{
		return NEActionResult.SUCCESS;
	}
	
	public override void Start ()
	{
		GameStatusManager.instance.Set ("Sidekick", CharacterCollection.instance.characters [PlayerPrefs.GetInt (ConstantDefs.VAR_SIDEKICK_ID, 0)]);
	}
}
