/*
 * Holds a line and always reports RUNNING, so Execute never advances past it.
 */
using UnityEngine;

public class NELocalizedAction : NEAction
{
	public string m_line;

	public override NEActionResult Update ()
	{
		return NEActionResult.RUNNING;
	}
}
