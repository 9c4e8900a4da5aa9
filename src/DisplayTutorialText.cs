using UnityEngine;

/// <summary>
/// Tutorial action: waits until the game status TutorialStep reaches step, then shows the
/// localized title and text of that step; a completion above 0 adds a (0/completion) counter.
/// </summary>
public class DisplayTutorialText : NELocalizedAction
{
	public string m_title;
	public int m_completion;
	public int m_step;

	/// <summary>
	/// The stage's throwers of this step are switched on while it is awaited (the learner is sent
	/// to them by the text before).
	/// </summary>
	public override void Start ()
	{
		foreach (EventThrower thrower in Object.FindObjectsOfType<EventThrower> ()) {
			if (thrower.numEvent == m_step) {
				thrower.Activate ();
			}
		}
	}

	public override NEActionResult Update ()
	{
		if (GameStatusManager.instance.Get<int> ("TutorialStep") < m_step) {
			return NEActionResult.RUNNING;
		}

		Object.FindObjectOfType<PlayerManagerTutorial> ().DisplayTutorialText (LocalizationManager.instance.GetText (m_title), LocalizationManager.instance.GetText (m_line), m_completion);
		return NEActionResult.SUCCESS;
	}
}
