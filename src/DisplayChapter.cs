using UnityEngine;

/// <summary>
/// Story action: shows the title card of the current chapter and finishes once the card has gone.
/// </summary>
public class DisplayChapter : NEAction
{
	public string m_title;
	public string m_image;

	private bool m_ended;

	public override void Start ()
	{
		m_ended = false;
		StoryManager.instance.OnChapterEnd += onChapterEnd;
		StoryManager.instance.DisplayChapter (PermanentGameProperties.instance.m_StoryChapter, LocalizationManager.instance.GetText (m_title), m_image);
	}

	public override NEActionResult Update ()
	{
		return m_ended ? NEActionResult.SUCCESS : NEActionResult.RUNNING;
	}

	public override void Stop ()
	{
		StoryManager.instance.OnChapterEnd -= onChapterEnd;
	}

	private void onChapterEnd ()
	{
		m_ended = true;
	}
}
