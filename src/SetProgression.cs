/*
 * On Start, sets the named progression variable to the fixed m_value.
 */
using UnityEngine;

public class SetProgression : NEAction
{
	public string m_variable;
	public int m_value;

	public override NEActionResult Update ()
	{
		return NEActionResult.SUCCESS;
	}
	
	public override void Start ()
	{
		ProgressionManager.instance.UpdateVariable (m_variable, m_value);
	}
}
