/*
 * On Stop, marks the current story chapter complete, moves to the next chapter and reloads the
 * Story scene. In chapter 2, for example, it sets Story_Chapter2_Complete to 1 and the chapter
 * becomes 3.
 */
using UnityEngine;

public class ProceedStory : NEAction
{
	public override NEActionResult Update ()
	{
		return NEActionResult.SUCCESS;
	}

	public override void Stop ()
	{
		ProgressionManager.instance.UpdateVariable ("Story_Chapter" + PermanentGameProperties.instance.m_StoryChapter + "_Complete", 1);
		PermanentGameProperties.instance.SetStoryChapter (PermanentGameProperties.instance.m_StoryChapter + 1);
		
		GameObject.FindObjectOfType<PlayerManager> ().quitAndLoadScene ("Story");
	}
}
