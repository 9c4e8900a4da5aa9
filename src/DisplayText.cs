using UnityEngine;

/// <summary>
/// Story action: types a localized text on the story screen, with an optional main image, and
/// finishes once the player validates the page.
/// </summary>
public class DisplayText : NELocalizedAction
{
	public string m_image;

	private bool m_validated;

	public override void Start ()
	{
		m_validated = false;
		StoryManager.instance.OnValidate += onValidate;
		StoryManager.instance.DisplayText (LocalizationManager.instance.GetText (m_line), m_image);
	}

	public override NEActionResult Update ()
	{
		return m_validated ? NEActionResult.SUCCESS : NEActionResult.RUNNING;
	}

	public override void Stop ()
	{
		StoryManager.instance.OnValidate -= onValidate;
	}

	private void onValidate ()
	{
		m_validated = true;
	}
}
