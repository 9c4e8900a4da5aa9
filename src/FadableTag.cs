/*
 * Pooled sprite that shows at full opacity for displayTime, fades out linearly over fadeTime, then
 * returns itself to the pool. Each pool activation restarts this.
 */
using System.Collections;
using UnityEngine;

public class FadableTag : MonoBehaviour, IPooledObject
{
	private tk2dSprite sprite;

	private Color color;

	public float displayTime = 0.5f;

	public float fadeTime = 0.5f;

	private void Awake()
	{
		sprite = GetComponent<tk2dSprite>();
		color = sprite.color;
	}

	public void setSprite(int idSprite)
	{
		sprite.spriteId = idSprite;
	}

	private IEnumerator displayAndFade()
	{
		color.a = 1f;
		sprite.color = color;
		yield return new WaitForSeconds(displayTime);
		float startTime = Time.time;
		while (Time.time - startTime < fadeTime)
		{
			// With fadeTime 0.5, alpha is 0.5 at 0.25 s into the fade.
			color.a = 1f - (Time.time - startTime) / fadeTime;
			sprite.color = color;
			yield return 0;
		}
		PoolManager.instance.DestroyPooled(gameObject);
	}

	public virtual void OnPoolActivate()
	{
		StopCoroutine("displayAndFade");
		StartCoroutine("displayAndFade");
	}

	public virtual void OnPoolDeactivate()
	{
		StopCoroutine("displayAndFade");
		// Kept hidden while pooled.
		color.a = 0f;
		sprite.color = color;
	}
}
