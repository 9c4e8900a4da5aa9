/*
 * Drives one achievement or unlockable card in a list: Awake caches the card's child sprites and
 * text meshes by fixed child paths, and one of the two Initialize overloads then fills them from
 * an Achievement or an Unlockable. Each overload switches between the unlocked background (BG_OK,
 * with stars) and the locked background (BG_KO, with a progress bar and text), tints the icon, and
 * builds localized title, description and unlock text. Show and Hide only change alpha on the
 * cached sprites and texts, so they need Awake to have run first.
 */
using UnityEngine;

public class AchievementView : MonoBehaviour
{

    /// <summary>
    /// Holds whatever the last Initialize call received; an Achievement is stored here as its
    /// Unlockable base.
    /// </summary>
    public Unlockable m_achievement;

    private tk2dBaseSprite[] m_sprites;
    private tk2dTextMesh[] m_texts;

    private GameObject BG_OK;
    private GameObject BG_KO;

    private tk2dTextMesh m_title;
    private tk2dTextMesh m_description;
    private tk2dTextMesh m_unlocks;
    private string m_unlocksTemplate;

    private LocalizedText m_progressText;
    private tk2dClippedSprite m_progress;
    private GameObject m_progressFrame;

    private tk2dSprite m_lock;

    private tk2dSprite m_icon;

    void Awake()
    {
        // Passing true also collects inactive children, so Show and Hide reach the parts under
        // whichever background is switched off.
        m_sprites = GetComponentsInChildren<tk2dBaseSprite>(true);
        m_texts = GetComponentsInChildren<tk2dTextMesh>(true);

        // Every path looked up below must exist in the card prefab, or Awake throws and the card
        // stays unusable.
        m_lock = transform.FindChild("Lock").gameObject.GetComponent<tk2dSprite>();
		
        BG_OK = transform.FindChild("BG_OK").gameObject;
        BG_KO = transform.FindChild("BG_KO").gameObject;

        m_progress = transform.FindChild("BG_KO/Progress/ProgressBar").GetComponent<tk2dClippedSprite>();
        m_progressFrame = transform.FindChild("BG_KO/Progress").gameObject;
        m_progressText = transform.FindChild("BG_KO/ProgressText").GetComponent<LocalizedText>();

        m_title = transform.FindChild("Title").GetComponent<tk2dTextMesh>();
        m_description = transform.FindChild("Description").GetComponent<tk2dTextMesh>();
        m_unlocks = transform.FindChild("Unlocks").GetComponent<tk2dTextMesh>();
        // The text the Unlocks mesh holds at this point is kept as a template with a "%"
        // placeholder for the Achievement overload.
        m_unlocksTemplate = m_unlocks.text;

        m_icon = transform.FindChild("Icon").GetComponent<tk2dSprite>();
    }

    public void Show()
    {
        // Only the alpha is changed, so any tint set by Initialize (for example cyan or grey) is
        // kept when the card reappears.
        foreach (tk2dBaseSprite sprite in m_sprites)
        {
            Color newColor = sprite.color;
            newColor.a = 1;
            sprite.color = newColor;
        }

        foreach (tk2dTextMesh tm in m_texts)
        {
            Color newColor = tm.color;
            newColor.a = 1;
            tm.color = newColor;
        }
    }

    public void Hide()
    {
        // Sets alpha to 0 without deactivating anything, so a later Show brings back the same
        // layout.
        foreach (tk2dBaseSprite sprite in m_sprites)
        {
            Color newColor = sprite.color;
            newColor.a = 0;
            sprite.color = newColor;
        }

        foreach (tk2dTextMesh tm in m_texts)
        {
            Color newColor = tm.color;
            newColor.a = 0;
            tm.color = newColor;
        }

    }

	public void Initialize(Achievement a_achievement)
	{
        m_lock.gameObject.SetActive(false);
        m_achievement = a_achievement;
		
        // Falls back to the default icon when the collection has no sprite named after the
        // achievement title.
        if (m_icon.Collection.GetSpriteDefinition(ConstantDefs.ICON_PREFIX + a_achievement.m_title) != null)
            m_icon.SetSprite(ConstantDefs.ICON_PREFIX + a_achievement.m_title);
        else
            m_icon.SetSprite(ConstantDefs.ICON_DEFAULT);

		if (!a_achievement.Locked)
		{
            BG_OK.SetActive(true);
            BG_KO.SetActive(false);

            m_icon.color = Color.white;

			// m_currentProgress and m_value are ints, so the division truncates before FloorToInt;
			// for example 30 of 10 gives 3 - 1 = 2, which lights Star1 and Star2, while just
			// reaching the target (10 of 10) gives 0 stars. A zero target always gives 0.
			int value = a_achievement.m_value == 0 ? 0 : Mathf.FloorToInt(a_achievement.m_currentProgress / a_achievement.m_value) - 1;
            for (int i = 1; i < 4; i++)
            {
                BG_OK.transform.FindChild("Star" + i).gameObject.SetActive(i <= value);
            }
            m_unlocks.color = Color.white;
		}
		else
		{
			
            BG_OK.SetActive(false);
            BG_KO.SetActive(true);

            m_icon.color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
            m_unlocks.color = Color.cyan;
            // A zero target means there is no count to show, so the text gets an empty parameter
            // and the bar frame is hidden instead of being clipped.
            m_progressText.UpdateParameters(a_achievement.m_value == 0 ? string.Empty : a_achievement.m_currentProgress + "/" + a_achievement.m_value);
            if (a_achievement.m_value == 0)
                m_progressFrame.SetActive(false);

            else
                m_progress.ClipRect = new Rect(0, 0, (float)a_achievement.m_currentProgress / (float)a_achievement.m_value, 1);
            
		}
		
		m_title.text = LocalizationManager.instance.GetText(ConstantDefs.ACHIEVEMENT_PREFIX + a_achievement.m_title + ConstantDefs.TITLE_SUFFIX);
		m_title.Commit();

        string descri = LocalizationManager.instance.GetText(ConstantDefs.ACHIEVEMENT_PREFIX + a_achievement.m_title + ConstantDefs.DESC_SUFFIX);
		// Any "%" in the localized description is replaced by the target value, for example "Win %
		// games" with target 5 becomes "Win 5 games"; with a zero target the text is used
		// unchanged.
		m_description.text = a_achievement.m_value == 0 ? descri : descri.Replace("%", string.Empty + a_achievement.m_value);
        m_description.Commit();
		
		if (a_achievement.m_unlocks != null && a_achievement.m_unlocks.Count > 0)
		{
			string text = string.Empty;
			foreach (string str in a_achievement.m_unlocks)
            {
                // Each title in the unlock list must be a key of ProgressionManager.m_unlockables,
                // or the indexer throws.
                Unlockable u = ProgressionManager.instance.m_unlockables[str];
				text += LocalizationManager.instance.GetText(ConstantDefs.UNLOCKABLE_PREFIX + u.m_title + ConstantDefs.DESC_SUFFIX) + ", ";
			}
			// Drops the ", " appended after the last entry; the branch guard ensures there is at
			// least one entry.
			text = text.Substring(0, text.Length - 2);
			
			// This replaces "%" in the text the mesh held at Awake, so a reused card gets its
			// current list.
			m_unlocks.text = m_unlocksTemplate.Replace("%", text);
			m_unlocks.Commit();
		}
		else
		{
			m_unlocks.text = string.Empty;
			m_unlocks.Commit();
		}
	}

    public void Initialize(Unlockable a_unlockable)
    {
        m_achievement = a_unlockable;

        // Stars belong only to achievements, so all three are cleared in case this card showed one
        // before.
        for (int i = 1; i < 4; i++)
        {
            BG_OK.transform.FindChild("Star" + i).gameObject.SetActive(false);
        }

		if (m_icon.Collection.GetSpriteDefinition(ConstantDefs.ICON_PREFIX + a_unlockable.m_title) != null)
            m_icon.SetSprite(ConstantDefs.ICON_PREFIX + a_unlockable.m_title);
        else
            m_icon.SetSprite(ConstantDefs.ICON_DEFAULT);
        if (!a_unlockable.Locked)
        {
            BG_OK.SetActive(true);
            BG_KO.SetActive(false);
            m_lock.gameObject.SetActive(false);

            m_icon.color = Color.white;

            m_unlocks.color = Color.white;
        }
        else
        {

            BG_OK.SetActive(false);
            BG_KO.SetActive(true);

            m_icon.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            m_unlocks.color = Color.cyan;
            // Unlockables have no counter, so the progress text is emptied and the bar frame
            // hidden.
            m_progressText.UpdateParameters(string.Empty);
            m_progressFrame.SetActive(false);
        }

        // The unlockable's localized description text is used as the card title, and the
        // description line is left empty.
        m_title.text = LocalizationManager.instance.GetText(ConstantDefs.UNLOCKABLE_PREFIX + a_unlockable.m_title + ConstantDefs.DESC_SUFFIX);
        m_title.Commit();

        m_description.text = string.Empty;
        m_description.Commit();

        if (a_unlockable.m_parent != null)
        {
            // Builds a line of the form UNLOCKEDBY "achievement title" from the localized label
            // and the parent's localized title; m_parent is set by ProgressionManager when an
            // achievement lists this unlockable.
            m_unlocks.text = LocalizationManager.instance.GetText("UNLOCKEDBY").Trim() + " \"" + LocalizationManager.instance.GetText(ConstantDefs.ACHIEVEMENT_PREFIX + a_unlockable.m_parent.m_title + ConstantDefs.TITLE_SUFFIX) + "\"";


            m_unlocks.Commit();
        }
        else
        {
            m_unlocks.text = string.Empty;
            m_unlocks.Commit();
        }
    }
}
