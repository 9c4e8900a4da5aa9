using UnityEngine;

/// <summary>
/// Story action: plays the opening logo panel of the story and finishes when it has faded away.
/// </summary>
public class DisplayStart : NEAction
{
	private bool m_ended;

	public override void Start ()
	{
		m_ended = false;
		StoryManager.instance.DisplayStart (delegate {
			m_ended = true;
		});
	}

	public override NEActionResult Update ()
	{
		return m_ended ? NEActionResult.SUCCESS : NEActionResult.RUNNING;
	}
}
