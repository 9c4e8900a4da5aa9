/*
 * Singleton that owns all achievements and unlockables: it loads them from XML, restores their
 * state from PlayerPrefs and then from Steam cloud data, and saves both back. During play
 * UpdateVariable adds to the counters and records per-session progress of locked achievements;
 * EndSession saves, picks which of those entries to show, clears the session and returns the
 * picked ones. Reset reloads everything and drops the session.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProgressionManager : MonoBehaviour
{
    /// <summary>
    /// Percentage chance of adding the first extra, not yet notable, progress entry in EndSession;
    /// each success raises it.
    /// </summary>
    private const float DISPLAY_PROBABILITY = 35;
    private const int MAX_DISPLAYED = 4;
    private const string CLOUD_STORYCHAPTER_FIELD = "__CloudStoryChapter";

	#region ATTRIBUTES

    [HideInInspector]
    public static ProgressionManager instance;

	public Dictionary<string, Unlockable> m_unlockables;
    public Dictionary<string, Achievement> m_achievements;

    public Dictionary<string, List<Unlockable>> m_unlockablesByCategory;
    public Dictionary<string, List<Achievement>> m_achievementsByCategory;

    private List<AchievementProgress> m_tempAchievements;

    #endregion

	#region AWAKE
	void Awake()
	{
		// Any later copy destroys itself, so loading happens once and instance survives scene
		// loads.
		if(instance != null && instance != this) 
		{
            Destroy(this.gameObject);
            return;
		} 
		else 
		{
			instance = this;
            DontDestroyOnLoad(this.gameObject);

            loadDatas ();
            InitializeSession();
		}
	}

    private void loadDatas()
    {
        XMLParser parser = new XMLParser(false);
        // Unlockables must be loaded before achievements, because the achievement loop below
        // writes m_parent into them.
        List<Unlockable> tempUnlockables = parser.XML_parseFile<Unlockable>("unlockables", "m_");
        m_unlockables = new Dictionary<string, Unlockable>();
        m_unlockablesByCategory = new Dictionary<string, List<Unlockable>>();

        foreach (Unlockable u in tempUnlockables)
        {
            // Dictionary.Add throws on a duplicate title, so titles must be unique within each
            // file.
            m_unlockables.Add(u.m_title, u);

            if (!m_unlockablesByCategory.ContainsKey(u.m_category))
                m_unlockablesByCategory.Add(u.m_category, new List<Unlockable>());
            m_unlockablesByCategory[u.m_category].Add(u);
        }

        List<Achievement> tempAchievements = parser.XML_parseFile<Achievement>("achievements", "m_");
        m_achievementsByCategory = new Dictionary<string, List<Achievement>>();
        m_achievements = new Dictionary<string, Achievement>();
        foreach (Achievement a in tempAchievements)
        {
            m_achievements.Add(a.m_title, a);

            if (!m_achievementsByCategory.ContainsKey(a.m_category))
                m_achievementsByCategory.Add(a.m_category, new List<Achievement>());
            m_achievementsByCategory[a.m_category].Add(a);

            if (a.m_unlocks != null)
            {
                foreach (string unlock in a.m_unlocks)
                {
                    // Throws if an achievement lists a title that is not in the unlockables file.
                    m_unlockables[unlock].m_parent = a;
                }
            }
        }

        loadFromDisk();
    }

    private void loadFromDisk()
    {
        foreach (Achievement a in m_achievements.Values)
        {
			// Progress is keyed by the counter name and unlock state by the title, so achievements
			// sharing a counter read the same stored progress.
			a.m_currentProgress = PlayerPrefs.GetInt(a.m_variable, 0);
			a.Locked = PlayerPrefs.GetInt(a.m_title, 0) == 0;
        }
        foreach (Unlockable u in m_unlockables.Values)
        {
            // Unlockables with no stored value keep the locked state parsed from XML; achievements
            // without one default to locked.
            u.Locked = PlayerPrefs.GetInt(u.m_title, u.Locked ? 0 : 1) == 0;
        }
        // Cloud data, when present, overwrites what was just read from PlayerPrefs.
        readFromCloud();
    }

    private void saveToDisk()
    {
        foreach (Achievement a in m_achievements.Values)
        {
			PlayerPrefs.SetInt(a.m_variable, a.m_currentProgress);
			PlayerPrefs.SetInt(a.m_title, a.Locked ? 0 : 1);

            // Only achievements unlocked locally but not yet on Steam are pushed, and StoreStats
            // is called once after the loop.
            if (SteamManager.Initialized)
			{
				bool unlocked;
				Steamworks.SteamUserStats.GetAchievement(a.m_title, out unlocked);

                Debug.Log("compare : new achiv unlocked ? " + (!a.Locked && !unlocked));
				if (!a.Locked && !unlocked)
					Steamworks.SteamUserStats.SetAchievement(a.m_title);
			}
        }

        if (SteamManager.Initialized)
        {
            Debug.Log("finish save // " + Steamworks.SteamUserStats.StoreStats());
        }

        foreach (Unlockable u in m_unlockables.Values)
        {
            PlayerPrefs.SetInt(u.m_title, u.Locked ? 0 : 1);
        }
        PlayerPrefs.Save();

        saveToCloud();
    }

    /// <summary>
    /// Counts unlocked entries against the total, for example 3 unlocked out of 8 gives "3/8".
    /// </summary>
    public string GetRatio(List<Unlockable> m_unlockables)
    {
        int unlocked = 0;
        foreach (Unlockable un in m_unlockables)
            if (!un.Locked)
                unlocked++;
        return unlocked + "/" + m_unlockables.Count;
    }
    public string GetRatio(List<Achievement> m_unlockables)
    {
        int unlocked = 0;
        foreach (Achievement un in m_unlockables)
            if (!un.Locked)
                unlocked++;
        return unlocked + "/" + m_unlockables.Count;
    }

#endregion

	#region PROGRESSION TRACKING
	public void InitializeSession()
	{
        m_tempAchievements = new List<AchievementProgress>();
	}

    public List<AchievementProgress> EndSession()
    {
		saveToDisk();


        List<AchievementProgress> toReturn = new List<AchievementProgress>(m_tempAchievements);
        // An entry is dropped only if all of these hold: still locked, not forced visible, session
        // gain below a quarter of the target, and the session did not carry it across 75% or 90%.
        // For example, target 100 with current 80 after gaining 10 started at 70, so it crossed
        // 75% and is kept.
        toReturn.RemoveAll(x => x.m_achievement.Locked && !x.m_achievement.m_forceShow && (float)x.m_progress / (float)x.m_achievement.m_value < 0.25f && !((float)(x.m_achievement.m_currentProgress - x.m_progress) / (float)x.m_achievement.m_value < 0.75f && (float)x.m_achievement.m_currentProgress / (float)x.m_achievement.m_value >= 0.75f) && !((float)(x.m_achievement.m_currentProgress - x.m_progress) / (float)x.m_achievement.m_value < 0.9f && (float)x.m_achievement.m_currentProgress / (float)x.m_achievement.m_value >= 0.9f));

        foreach (AchievementProgress a in toReturn)
            Debug.Log("Result : " + a.m_achievement.m_title + " : " + a.m_achievement.m_currentProgress + "/" + a.m_achievement.m_value);

        // The session list now holds only the entries not kept above, sorted so smaller targets
        // come first.
        m_tempAchievements.RemoveAll(x => toReturn.IndexOf(x) != -1);

        m_tempAchievements.Sort((x, y) => x.m_achievement.m_value.CompareTo(y.m_achievement.m_value));

        foreach (AchievementProgress a in m_tempAchievements)
            Debug.Log("AP : " + a.m_achievement.m_title + " : " + a.m_achievement.m_currentProgress + "/" + a.m_achievement.m_value);

        float prob = DISPLAY_PROBABILITY;
        // With 35 and 4, delta is 17.5, so the odds for successive extras are 35%, 52.5%, 70% and
        // 87.5%.
        float delta = DISPLAY_PROBABILITY * 2 / MAX_DISPLAYED;

        if (m_tempAchievements.Count - toReturn.Count > 0)
        {
            // Extras are added only while the total stays below MAX_DISPLAYED, and the first
            // failed roll stops the whole loop.
            for (int i = toReturn.Count, j = 0; j < m_tempAchievements.Count && i < MAX_DISPLAYED; i++, j++)
            {
                AchievementProgress temp = m_tempAchievements[j];
                if (UnityEngine.Random.Range(0f, 100f) > 100 - prob)
                {
                    toReturn.Add(temp);
                    prob += delta;
                }
                else
                    break;
            }

        }

        // Unlocked entries are moved ahead of locked ones.
        toReturn.Sort((x, y) => !x.m_achievement.Locked && y.m_achievement.Locked ? -1 : (x.m_achievement.Locked && !y.m_achievement.Locked ? ( 1) : ( 0)));

        // Starts a fresh session so the next EndSession only reports progress made after this one.
        m_tempAchievements = new List<AchievementProgress>();

        return toReturn;
    }
    
    public void UpdateVariable(string a_variable, int a_delta)
    {
        // Demo mode records no progress at all.
        if (!(PermanentGameProperties.instance.m_demo))
        {
            foreach (Achievement a in m_achievements.Values)
            {
                if (a.m_variable == a_variable)
                {
                    a.m_currentProgress += a_delta;

                    if (a.Locked)
                    {

                        AchievementProgress ap = new AchievementProgress();
                        ap.m_achievement = a;
                        // Achievements with a zero target get -1 instead of an amount, marking
                        // that no count applies.
                        ap.m_progress = a.m_value == 0 ? -1 : a_delta;

                        bool alreadySeen = false;
                        // Repeated updates to the same achievement within a session merge into one
                        // entry by adding the deltas.
                        foreach (AchievementProgress temp in m_tempAchievements)
                        {
                            if (temp.m_achievement == a)
                            {
                                temp.m_progress = (a.m_value == 0 ? -1 : temp.m_progress + a_delta);
                                alreadySeen = true;
                                break;
                            }
                        }
                        if (!alreadySeen)
                            m_tempAchievements.Add(ap);


                    }

                    // The session entry is recorded before this unlock, so an achievement
                    // completed now still appears in EndSession, and unlocked.
                    if (a.m_currentProgress >= a.m_value && a.Locked)
                    {
                        a.Locked = false;
                    }
                }                
            }
        }
    }
	#endregion

    #region DEBUG
    private void Update()
    {

        // Shift+F1 with cheats on wipes all PlayerPrefs, reloads data and restarts the current
        // scene.
        if (PermanentGameProperties.instance.m_CheatsAllowed && Input.GetKeyDown(KeyCode.F1) && (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)))
        {
            PlayerPrefs.DeleteAll();
            Reset();
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
        if (PermanentGameProperties.instance.m_CheatsAllowed && Input.GetKeyDown(KeyCode.F2) && (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)))
        {
            foreach (Achievement a in m_achievements.Values)
            {
                if (a.Locked)
                    UpdateVariable(a.m_variable, a.m_value - a.m_currentProgress);
            }
            foreach (Unlockable u in m_unlockables.Values)
            {
                u.Locked = false;
            }
            // EndSession is called here to save the unlocked state to disk and cloud before
            // reloading.
            EndSession();
            Reset();
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }

    public void Reset()
    {
        // Re-reads XML, PlayerPrefs and cloud data, replacing every object in both dictionaries
        // and discarding the session.
        loadDatas ();
        InitializeSession();
    }
    #endregion

    #region SteamCloud

    private void saveToCloud()
    {
        SteamHandler.SaveToCloud("SRS_progression_save.dat", formatDataForCloud());
	}

    private void readFromCloud()
    {
        List<string> datas = new List<string>();
        // Expects one record for the story chapter, two per achievement and one per unlockable;
        // for 3 achievements and 2 unlockables that is 9.
        SteamHandler.ReadFromCloud("SRS_progression_save.dat", 4096, 1 + (m_achievements.Values.Count * 2) + m_unlockables.Values.Count, datas);

        if (datas.Count > 0)
        {
            // Each record is "name,value"; only the value is used, and the name is ignored.
            int temp = int.Parse(datas[0].Split(',')[1]);
            PermanentGameProperties.instance.SetStoryChapter(temp);

            int id = 0;
            foreach (Achievement a in m_achievements.Values)
            {
                // Records are matched by position, in the same dictionary order formatDataForCloud
                // writes them, so both sets must hold the same titles when saving and reading.
                a.m_currentProgress = int.Parse(datas[1 + id * 2].Split(',')[1]);
                a.Locked = int.Parse(datas[1 + id * 2 + 1].Split(',')[1]) == 0;

                id++;
            }

            id = 0;
            foreach (Unlockable u in m_unlockables.Values)
            {
                // Unlockable records follow the achievement pairs; with 3 achievements, unlockable
                // k is at index 7 + k.
                u.Locked = int.Parse(datas[1 + m_achievements.Values.Count * 2 + id].Split(',')[1]) == 0;
                id++;
            }
        }
    }

    private string formatDataForCloud()
    {
        string datas = string.Empty;

        // The stored story chapter is at least 1.
        datas += CLOUD_STORYCHAPTER_FIELD + ',' + Mathf.Clamp(PermanentGameProperties.instance.m_StoryChapter,1,int.MaxValue) + "|";

        foreach (Achievement a in m_achievements.Values)
        {
            datas += a.m_variable + ',' + a.m_currentProgress + "|";
            datas += a.m_title + ',' + (a.Locked ? 0 : 1) + "|";
        }

        foreach (Unlockable u in m_unlockables.Values)
        {
            datas += u.m_title + ',' + (u.Locked ? 0 : 1) + "|";
        }
        // Removes the "|" after the last record.
        return datas.Substring(0, datas.Length - 1);
    }

    #endregion
}
