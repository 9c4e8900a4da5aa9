/*
 * Shows a combo text with a sprite that follows a world-space target in UI space, then slides,
 * fades and returns itself to the pool. Play starts two LeanTween chains on this object: one moves
 * the text mesh 40 units left and destroys the object to the pool at the end, the other fades
 * alpha in and later out. OnPoolDeactivate undoes that state so a reused instance starts clean.
 */
using UnityEngine;

public class ComboDisplayer : AnimatedTextScript {

	private Transform m_ComboTm;
	private Vector3 m_localComboTmPos;
	public Transform m_target;

	private tk2dSprite m_Sprite;

	void Awake () 
	{
		// The text mesh's starting local position is kept so each Play can offset from it and each
		// deactivation can restore it.
		m_ComboTm = transform.FindChild("TextMesh");
		m_localComboTmPos = m_ComboTm.localPosition;
		m_Sprite = transform.GetComponentInChildren<tk2dSprite>();
	}
	
	void Update() 
	{
		// Runs every frame, so m_target must be set before the object is active.
		transform.position = UIManager.instance.GetDisplayPoint(m_target.position);
	}

	public override void OnPoolActivate()
	{
		base.OnPoolActivate();
	}

	public override void setColor(Color col)
	{
		base.setColor (col);

		// Also copies the colour's alpha to the sprite; Play then sets alpha explicitly right
		// after.
		m_Sprite.color = col;
	}

	public override void setAlpha(float alpha)
	{
		base.setAlpha (alpha);

		Color col = m_Sprite.color;
		col.a = alpha;
		m_Sprite.color = col;
	}

	public override void OnPoolDeactivate()
	{
		base.OnPoolDeactivate();

		// Child tags under TagAnchor are pooled objects of their own and are returned one by one.
		FadableTag []tags = transform.FindChild("TagAnchor").GetComponentsInChildren<FadableTag>();
		if(tags != null && tags.Length > 0)
		{
			foreach(FadableTag tag in tags)
			{
				// Unparented first, so the tag is no longer a child of this displayer when it goes
				// back to the pool.
				tag.transform.parent = null;
				PoolManager.instance.DestroyPooled(tag.gameObject);
			}
		}

		m_ComboTm.localPosition = m_localComboTmPos;

		// Leaves a reused instance invisible until the next Play.
		setAlpha (0.0f);
	}

	public override void Play(string aString, Color a_Color)
	{
		setColor (a_Color);
		setText(aString);
		setAlpha(1.0f);

		// x runs from 0 to 40 over 1.8 s with easeOutQuart, so the text drifts 40 units left and
		// most of the move happens early.
		LeanTween.value(gameObject, delegate(float x)
		                {
			m_ComboTm.localPosition = m_localComboTmPos + x*Vector3.left;			
		}
		, 0.0f, 40.0f, 1.8f).setEase(LeanTweenType.easeOutQuart).
			setOnComplete(()=>{PoolManager.instance.DestroyPooled(gameObject);});

		// Fade in takes 0.15 s, then after a 1.4 s delay the fade out takes 0.15 s. That ends at
		// 1.7 s, before the 1.8 s move finishes and pools the object.
		LeanTween.value(gameObject, setAlpha, 0.0f, 1.0f, 0.15f).setOnComplete(
			()=>{LeanTween.value(gameObject, setAlpha, 1.0f, 0.0f, 0.15f).setDelay(1.4f);});
	}
}
