/*
 * Popup announcing an unlocked item: Initialize fills the title, image and icon from an
 * Unlockable, and Start plays a scale-in from four times size to normal. When the scale-in ends, a
 * coroutine shakes the camera and plays three sounds in a row.
 */
using UnityEngine;

public class RewardPopup : MonoBehaviour
{
    private tk2dTextMesh m_title;
    private tk2dSprite m_image;

    private tk2dSprite m_icon;

	void Awake ()
	{
		m_title = transform.FindChild("Title").GetComponent<tk2dTextMesh>();
		m_image = transform.FindChild("Image").GetComponent<tk2dSprite>();
        m_icon = transform.FindChild("Icon").GetComponent<tk2dSprite>();
	}

    void Start()
    {
        // setIgnoreTimeScale lets the scale-in play even when time is scaled down or paused.
        LeanTween.value(gameObject, (float x) => { this.transform.localScale = Vector3.one * x; }, 4, 1, 0.15f).setIgnoreTimeScale(true).setOnComplete(()=>
        {
            StartCoroutine(cr_sounds());
        });
    }

    private System.Collections.IEnumerator cr_sounds()
    {
        // Needs a ScrollingCameraShakingHandler in the scene, or this throws.
        FindObjectOfType<ScrollingCameraShakingHandler>().shake(0.3f, 0.04f, false);
        SoundManager.instance.play(10);
        yield return new WaitForSeconds(0.1f);
        SoundManager.instance.play(37);
        yield return new WaitForSeconds(0.2f);
        SoundManager.instance.play(17);
    }

    public void Initialize(Unlockable a_achievement)
    {
        m_title.text = LocalizationManager.instance.GetText(ConstantDefs.UNLOCKABLE_PREFIX + a_achievement.m_title + ConstantDefs.DESC_SUFFIX);
        m_title.Commit();

		// With no image name, the Image sprite is left as it is.
		if (!string.IsNullOrEmpty(a_achievement.m_image))
		{
			m_image.SetSprite(a_achievement.m_image);
		}
		// Falls back to the default icon when the collection has no sprite named after the
		// unlockable title.
		if (m_icon.Collection.GetSpriteDefinition(ConstantDefs.ICON_PREFIX + a_achievement.m_title) != null)
            m_icon.SetSprite(ConstantDefs.ICON_PREFIX + a_achievement.m_title);
        else
            m_icon.SetSprite(ConstantDefs.ICON_DEFAULT);

    }
}
