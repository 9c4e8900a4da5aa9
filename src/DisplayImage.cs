using UnityEngine;

/// <summary>
/// Story action: tosses a photo onto the story screen; the texts that follow go beside it.
/// </summary>
public class DisplayImage : NEAction
{
	public string m_image;

	public override NEActionResult Update ()
	{
		return NEActionResult.SUCCESS;
	}

	public override void Stop ()
	{
		StoryManager.instance.DisplayImage (m_image);
	}
}
