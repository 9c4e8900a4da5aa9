using UnityEngine;

/// <summary>
/// Story action: empties the story texts, and hides the main image unless keepImage is set.
/// </summary>
public class ClearText : NEAction
{
	public bool m_keepImage;

	public override NEActionResult Update ()
	{
		return NEActionResult.SUCCESS;
	}

	public override void Stop ()
	{
		StoryManager.instance.ClearText (m_keepImage);
	}
}
