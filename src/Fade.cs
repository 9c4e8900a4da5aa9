using UnityEngine;

/// <summary>
/// Story action: fades the story screen to black, or back from black when in is set, and finishes
/// with the fade.
/// </summary>
public class Fade : NEAction
{
	public bool m_in;

	private bool m_ended;

	public override void Start ()
	{
		m_ended = false;
		if (m_in) {
			StoryManager.instance.FadeIn (delegate {
				m_ended = true;
			});
		} else {
			StoryManager.instance.FadeOut (delegate {
				m_ended = true;
			});
		}
	}

	public override NEActionResult Update ()
	{
		return m_ended ? NEActionResult.SUCCESS : NEActionResult.RUNNING;
	}
}
