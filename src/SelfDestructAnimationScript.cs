using UnityEngine;

/// <summary>
/// Removes its object when the sprite animation reaches a frame that carries a marker event. Event
/// 99 returns the object to the pool, or destroys it if it is not pooled. Event 100 always destroys
/// it. Pool reuse restarts the clip from frame 0.
/// </summary>
public class SelfDestructAnimationScript : MonoBehaviour, IPooledObject {

	private tk2dSpriteAnimator animator;

	void Awake()
	{
		animator = GetComponent<tk2dSpriteAnimator>();
		animator.AnimationEventTriggered += AnimationEventHandler;
	}
	
	void AnimationEventHandler(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum)
	{
		int ev = clip.GetFrame(frameNum).eventInt;
		switch (ev) 
		{
			case 99:
				if (!PoolManager.instance.DestroyPooled(gameObject))
		        {
                    Destroy(gameObject);
        		}
			break;		

			case 100: // se quer desaparecer automaticamente
				Destroy(gameObject);
			break;		
		}
	}

	public void OnPoolActivate()
	{
		animator.Play();
	}

	public void OnPoolDeactivate()
	{
		animator.Stop();
		// Rewinding to frame 0 means the next OnPoolActivate plays the clip from its start.
		animator.SetFrame(0);
	}
}
