using UnityEngine;

public class LabdoorAnimationScript : MonoBehaviour {

	private tk2dSpriteAnimator animator;
	private LabroomHandler labroom;

	// Use this for initialization
	void Start () {
		// The room is a parent: the stage itself is put under the scene's "Stage" object.
		labroom = GetComponentInParent<LabroomHandler>();
		animator = GetComponent<tk2dSpriteAnimator>();
		animator.AnimationEventTriggered += AnimationEventHandler;
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// A frame whose eventInt is 1 opens the room, and 0 closes it. Other values are ignored.
	/// </summary>
	private void AnimationEventHandler(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum)
	{
		int param = clip.GetFrame(frameNum).eventInt;
		switch (param)
		{
			case 1: 
				labroom.deactivateMainCollider();
				break;
			case 0:
				labroom.activateMainCollider();
				break;
			
		}
	}
}
