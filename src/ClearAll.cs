using UnityEngine;

/// <summary>
/// Story action: removes the photos, the texts and the main image.
/// </summary>
public class ClearAll : NEAction
{
	public override NEActionResult Update ()
	{
		return NEActionResult.SUCCESS;
	}

	public override void Stop ()
	{
		StoryManager.instance.ClearAll ();
	}
}
