/*
 * Interprets m_id, parses it as an integer and saves it as the sidekick index that LoadSidekick
 * reads.
 */
using UnityEngine;

public class SaveSidekick : NEAction
{
	public string m_id;

	public override NEActionResult Update ()
	{
		return NEActionResult.SUCCESS;
	}
	
	public override void Start ()
	{
		PlayerPrefs.SetInt (ConstantDefs.VAR_SIDEKICK_ID, int.Parse (NEUtils.Interpret (m_scene.m_context, m_id)));
		PlayerPrefs.Save ();
	}
}
