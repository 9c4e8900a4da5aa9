using System;
using System.Collections;
using UnityEngine;

public static class AnimationExtension
{
	/// <summary>
	/// Plays a legacy Animation clip and waits for its length, then calls a_onComplete. Without
	/// a_useTimeScale the clip is driven by real time, so it also plays while the game is paused.
	/// </summary>
	public static IEnumerator Play(this Animation a_animation, string a_clipName, bool a_useTimeScale, Action a_onComplete)
	{
		AnimationState state = a_animation[a_clipName];
		a_animation.Play(a_clipName);
		if (state != null)
		{
			if (a_useTimeScale)
			{
				yield return new WaitForSeconds(state.length);
			}
			else
			{
				float startTime = Time.realtimeSinceStartup;
				while (state.time < state.length)
				{
					state.time = Time.realtimeSinceStartup - startTime;
					yield return null;
				}
			}
		}
		if (a_onComplete != null)
		{
			a_onComplete();
		}
	}
}
