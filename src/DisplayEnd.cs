using UnityEngine;

/// <summary>
/// Story action: shows the end panel of the story; once the player validates it, the story is left
/// for the menu.
/// </summary>
public class DisplayEnd : NEAction
{
	private bool m_validated;

	public override void Start ()
	{
		m_validated = false;
		StoryManager.instance.OnValidate += onValidate;
		StoryManager.instance.DisplayEnd ();
	}

	public override NEActionResult Update ()
	{
		return m_validated ? NEActionResult.SUCCESS : NEActionResult.RUNNING;
	}

	public override void Stop ()
	{
		StoryManager.instance.OnValidate -= onValidate;
		StoryManager.instance.Exit ();
	}

	private void onValidate ()
	{
		m_validated = true;
	}
}
