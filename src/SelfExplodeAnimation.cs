using UnityEngine;

/// <summary>
/// When the sprite animation raises event 99, the object explodes through its ExplosiveScript, so
/// the explosion is timed by an animation frame.
/// </summary>
public class SelfExplodeAnimation : MonoBehaviour {

	tk2dSpriteAnimator animator;

	/*
		99 - autodestruicao
	*/

	void Start()
	{
		animator = GetComponent<tk2dSpriteAnimator>();
		// The handler is registered in Start, so an event fired before Start runs is not seen.
		animator.AnimationEventTriggered += AnimationEventHandler;
	}
	
	void AnimationEventHandler(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum)
	{
		int ev = clip.GetFrame(frameNum).eventInt;
		switch (ev) 
		{
			case 99:
				GetComponent<ExplosiveScript>().explodeAndDestroy();
			break;		
		}
	}
}
