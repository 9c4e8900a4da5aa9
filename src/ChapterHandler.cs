/*
 * Passes the end of an animation-driven chapter presentation to OnEndPresentation subscribers and
 * clears the Animator's "Start" trigger, which StartAnimation sets.
 */
using UnityEngine;

public class ChapterHandler : MonoBehaviour
{

	public ChapterHandlerEvent OnEndPresentation;

	public void EndChapterPresentation()
	{
		if (OnEndPresentation != null) OnEndPresentation();
		GetComponent<Animator>().ResetTrigger("Start"); 
	}

	public void StartAnimation()
	{
		GetComponent<Animator>().SetTrigger ("Start");
	}

	public delegate void ChapterHandlerEvent();
}
