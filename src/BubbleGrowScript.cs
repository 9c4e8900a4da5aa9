/*
 * Animates a pooled bubble sprite. While the bubble is not being destroyed, Update pulses its
 * scale on a sine wave. Shutdown fades the bubble and shrinks it to half size. Break plays the
 * burst animation, fades the bubble and grows it by 15 percent. Both Shutdown and Break return the
 * object to the pool when the scale tween completes. OnPoolActivate cancels leftover tweens and
 * restores the animation, color, scale and the start time of the pulse.
 */
using UnityEngine;

public class BubbleGrowScript : MonoBehaviour,IPooledObject {

	public float maxRange = 3f;
	public float minRange = 1f;
	public float scaleSpeed = 10f;
	public bool m_Destroying;

	private float startTime;
	private tk2dSprite m_Sprite;
	private tk2dSpriteAnimator m_SpriteAnimator;

	private const float BURST_TIME = 0.07f;

	// Use this for initialization
	void Awake () {
		m_Sprite = GetComponent<tk2dSprite> ();
		m_SpriteAnimator = GetComponent<tk2dSpriteAnimator> ();
	}

	public void SetColor(Color a_color)
	{
		LeanTween.value (this.gameObject, (x) =>
		                 {
			m_Sprite.color = x;
		}, 
		Color.white, 
		Color.black, 0.25f)
			.setEase(LeanTweenType.easeOutQuad);
	}
	
	// Update is called once per frame
	void Update () {
		if (!m_Destroying) {
			// Scale equals sin(t·scaleSpeed)·(max−min)/2 + (max+min)/2. With the defaults 1, 3 and
			// 10 it swings between 1 and 3 around 2, and one cycle takes about 0.63 s.
			transform.localScale = Vector3.one * 
				(
				Mathf.Sin ((Time.time-startTime) * scaleSpeed) * 
				(maxRange - minRange) / 2 + (maxRange + minRange) / 2
				);
		}
	}

	public void setRanges(float aMinRange, float aMaxRange){
		minRange = aMinRange;
		maxRange = aMaxRange;
	}

	public void Shutdown()
	{
		LeanTween.value (this.gameObject, (a) => 
		                 { 

			Color newColor = m_Sprite.color;
			newColor.a = a;
			m_Sprite.color = newColor;
		} , 
		1.0f , 
		0, 
		BURST_TIME);

		LeanTween.value (this.gameObject, 
		                 (x) => 
		                 { 
			transform.localScale = Vector3.one*x;
		}, 
		transform.localScale.x , 
		transform.localScale.x * 0.5f, 
		BURST_TIME)
			.setOnComplete( ()=> {
			PoolManager.instance.DestroyPooled(gameObject);
		});
	}

	public void Break()
	{
		// Setting this flag stops Update's pulse, so the growth tween alone drives the scale.
		m_Destroying = true;
		m_Sprite.color = Color.black;
		LeanTween.value (this.gameObject, (a) => 
		                 { 
			
			Color newColor = m_Sprite.color;
			newColor.a = a;
			m_Sprite.color = newColor;
		} , 
		1.0f , 
		0, 
		BURST_TIME);
		m_SpriteAnimator.Play ("BubbleBurst");

		LeanTween.value (this.gameObject, 
		                 (x) => 
		                 { 
			transform.localScale = Vector3.one*x;
		}, 
		transform.localScale.x , 
		transform.localScale.x * 1.15f, 
		BURST_TIME)
			.setOnComplete( ()=> {
			PoolManager.instance.DestroyPooled(gameObject);
		});
	}

	public void OnPoolActivate()
	{
		// Cancelling first keeps a tween from a previous use from fading, resizing or re-pooling
		// the reused bubble.
		LeanTween.cancel (this.gameObject);
		m_SpriteAnimator.Play ("Bubble");
		m_Destroying = false;
		m_Sprite.color = Color.black;
		transform.localScale = Vector3.one;
		startTime = Time.time;
	}

	public void OnPoolDeactivate()
	{
		LeanTween.cancel (this.gameObject);
	}
}
