/*
 * Holds match setup and options that persist across scene loads. A single DontDestroyOnLoad
 * instance stores four player slots, a bit mask of game flags, a string settings cache backed by
 * PlayerPrefs, the arcade order and the story chapter. Awake resets this state, reads options (the
 * cloud save first, then PlayerPrefs), applies the screen resolution, and builds the default
 * action set. createActionSet builds keyboard, controller or combined input bindings, and device
 * attach or detach events show a system message and may pause the match. LaunchDemo fills the
 * setup with random CPU players and a random stage, then loads LevelDM.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using InControl;

public class PermanentGameProperties : MonoBehaviour
{
    public Color[] m_TeamColors;

    /// <summary>
    /// Stage pool for LaunchDemo, which picks one entry at random.
    /// </summary>
    private static string[] ALL_STAGES = new string[]{
        "Stage",
        "Stage_Air",
        "Stage_Cemetery",
        "Stage_Lab",
        "Stage_Train",
        "Stage_Tutorial",
        "Stage_Bank",
        "Stage_Boss",
    };

    public static PermanentGameProperties instance
    {
        get;
        private set;
    }


    //mode de jeu
    public int[] playerTeams;
    /// <summary>
    /// For each team, the player slots in it. LaunchDemo gives every active slot a team of its own
    /// index, so teams[2] is {2}, and gives inactive slots an empty array.
    /// </summary>
    public int[][] teams;
    //actions attribuées à DefaultActions
    public ActionSet menuActions;
    public ActionSet defaultActions;
    /// <summary>
    /// Indexed by player slot 0 to 3; filled by InitializeDevice and emptied by ResetDevice.
    /// </summary>
    public ActionSet[] playerActions;
    //personnages attribuées aux players 0, 1, 2, 3
    public int[] playerCharacters;
    //état de chaque joueur: ON/OFF/HUMAN/CPU
    public CharacterSelectorMode[] playerModes;
    //numéro des joueurs (utile dans le cas où un joueur est off)
    public int[] playerNumbers;
    //niveaux des cpu
    public CPULevel[] cpuLevels;
    //skins des personnages
    public int[] playerSkins;
    //options du jeu
    public bool m_demo;
    
    public bool isFirstLaunch;

    public int winningTeam;
    public int countPlayers;
    //Story Mode
    public int m_StoryChapter
    {
        get;
        private set;
    }

    /// <summary>
    /// One bit per flag index, set and cleared by SetFlag and read by CheckFlag.
    /// </summary>
    public int m_CurrentGameMask;
    /// <summary>
    /// Cache of string settings: GetValue can fill it from PlayerPrefs, and SetValue can write
    /// through to PlayerPrefs.
    /// </summary>
    private Dictionary<string, string> m_values;

    public List<string> m_forbiddenItems;
    public List<string> m_mandatoryItems;

    /// <summary>
    /// -1 until InitializeArcade sets it to 0; InitializeAll sets it back to -1.
    /// </summary>
    public int m_ArcadeCurrentOpponent = -1;
    public int m_ArcadePlayer = -1;
    [HideInInspector]
    public int[] m_ArcadeOpponents;
    [HideInInspector]
    public int[] m_ArcadeLevels;

    public int m_ArcadePlayerDeath = 0;
    [HideInInspector]
    public bool m_DirectToLevelSelect;

    public bool m_CheatsAllowed;
    private SystemMessage m_CurrentMessage;


    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        // The object survives scene loads, so setup chosen in menus is still there when a level
        // loads.
        DontDestroyOnLoad(this.transform.gameObject);

        m_values = new Dictionary<string, string>();

        InitializeAll();
        // The default set includes both keyboard and controller bindings.
        defaultActions = createActionSet(true, true);

        InputManager.OnDeviceDetached += notifyDeviceDetached;
        InputManager.OnDeviceAttached += notifyDeviceAttached;
    }

    /// <summary>
    /// Resets the four player slots, where -1 in playerCharacters means no character. It does not
    /// touch m_mandatoryItems, m_values or the flag mask. Because it ends with InitializeOptions,
    /// each call re-reads options and reapplies the resolution.
    /// </summary>
    public void InitializeAll()
    {
        playerActions = new ActionSet[4];
        playerCharacters = new int[] { -1, -1, -1, -1 };
        playerTeams = new int[4];
        teams = new int[4][];
        playerModes = new CharacterSelectorMode[4];
        playerNumbers = new int[4];
        cpuLevels = new CPULevel[4];

        m_forbiddenItems = new List<string>();

        // Start at no story chapter.
        m_StoryChapter = -1;

        m_demo = false;

        instance.m_ArcadeCurrentOpponent = -1;
        instance.m_ArcadePlayerDeath = 0;

        InitializeOptions();
    }

    /// <summary>
    /// Lookup order is the cache first, then, when a_load is set, PlayerPrefs with a_defaultValue.
    /// Example: a key found nowhere with default "3" returns "3" and caches it, while an empty
    /// result is returned but not cached. Without a_load, a cache miss returns null.
    /// </summary>
    public string GetValue(string a_key, bool a_load = false, string a_defaultValue = null)
    {
        if (m_values.ContainsKey(a_key))
        {
            return m_values[a_key];
        }
        else if (a_load)
        {
            string value = PlayerPrefs.GetString(a_key, a_defaultValue);
            if (!string.IsNullOrEmpty(value))
            {
                m_values.Add(a_key, value);
            }
            return value;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// The cache is always updated; a_write also stores the value in PlayerPrefs and saves
    /// immediately.
    /// </summary>
    public void SetValue(string a_key, string a_value, bool a_write = false)
    {
        if (m_values.ContainsKey(a_key))
        {
            m_values[a_key] = a_value;
        }
        else
        {
            m_values.Add(a_key, a_value);
        }

        if (a_write) 
        { 
            PlayerPrefs.SetString(a_key, a_value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Example: flag 3 maps to bit value 8, so setting it turns mask 0 into 8, and clearing it ANDs
    /// with ~8. C# masks an int shift count to five bits, so index 32 acts like index 0.
    /// </summary>
    public void SetFlag(int a_Flag, bool a_Value)
    {
        if (a_Value)
        {
            m_CurrentGameMask = m_CurrentGameMask | (1 << a_Flag);
        }
        else
        {
            m_CurrentGameMask = m_CurrentGameMask & ~((1) << a_Flag);
        }
    }

    public bool CheckFlag(int a_Flag)
    {
        return ((m_CurrentGameMask & (1 << a_Flag)) == 0) ? false : true;
    }

    /// <summary>
    /// Returns 1 when no chapter has been saved.
    /// </summary>
    public int LoadStoryChapter()
    {
        m_StoryChapter = PlayerPrefs.GetInt(ConstantDefs.STORY_CHAPTER, 1);
        return m_StoryChapter;
    }

    /// <summary>
    /// The in-memory value is kept as given, but the saved value is at least 1: SetStoryChapter(-1)
    /// keeps -1 in memory and writes 1.
    /// </summary>
    public void SetStoryChapter(int a_value)
    {
        m_StoryChapter = a_value;
        PlayerPrefs.SetInt(ConstantDefs.STORY_CHAPTER, m_StoryChapter < 1 ? 1 : m_StoryChapter);
        PlayerPrefs.Save();
    }

    public static void LaunchDemo()
    {
        // No chapter or arcade opponent left from an earlier mode or launch.
        instance.InitializeAll();
        instance.m_demo = true;

        // The demo uses a fixed rule set, with shields, crates and supers on and melee-only and
        // sudden death off.
        instance.SetFlag(ConstantDefs.FLAG_ONLYMELEE, false);
        instance.SetFlag(ConstantDefs.FLAG_SUDDENTDEATH, false);
        instance.SetFlag(ConstantDefs.FLAG_CANSHIELD, true);
        instance.SetFlag(ConstantDefs.FLAG_HASCRATES, true);
        instance.SetFlag(ConstantDefs.FLAG_CANUSESUPER, true);

        instance.m_forbiddenItems.Clear();
        instance.m_mandatoryItems.Clear();

        // These values stay in memory only (write false), so demo settings never reach
        // PlayerPrefs.
        instance.SetValue("mode", "TEAM_SHOOTOUT", false);
        instance.SetValue("speed", "1", false);
        instance.SetValue("nbWinningRounds", "2", false);
        instance.SetValue("timeLimit", "35", false);
        instance.SetValue("lootDelay", "30", false);
        instance.SetValue("levelScene", "LevelDM", false);
        instance.SetValue("stage", ALL_STAGES[Random.Range(0, ALL_STAGES.Length)], false);

        // The integer Random.Range excludes its upper bound, so a demo has 2, 3 or 4 players.
        int numberOfPlayers = Random.Range(2, 5);

        List<int> characters = new List<int>();
        // The first numberOfPlayers slots get distinct characters from 0 to 7, redrawn until
        // unused, and the remaining slots get -1; three players could give {5, 0, 7, -1}. The
        // redraw always ends, since at most four of the eight are taken.
        for (int i = 0; i < 4; ++i)
        {
            if (i >= numberOfPlayers)
            {
                characters.Add(-1);
            }
            else
            {
                int chosen = -1;
                do
                {
                    chosen = Random.Range(0, 8);
                } while (characters.IndexOf(chosen) != -1);
                characters.Add(chosen);
            }
        }

        //mode de jeu
        instance.SetValue("team", "true", false);
        instance.SetValue("FriendlyFire", "0", false);
        instance.playerCharacters = characters.ToArray();
        instance.playerTeams = new int[4];
        // Each active slot is its own team, and inactive slots use team -1.
        for (int i = 0; i < 4; ++i)
        {
            if (i >= numberOfPlayers)
            {
                instance.playerTeams[i] = -1;
            }
            else
            {
                instance.playerTeams[i] = i;
            }
        }
        instance.teams = new int[4][];  
        for (int i = 0; i < 4; ++i)
        {
            if (i >= numberOfPlayers)
            {
                instance.teams[i] = new int[0] { };
            }
            else
            {
                instance.teams[i] = new int[1] { i };
            }
        }
        //état de chaque joueur: ON/OFF/HUMAN/CPU
        instance.playerModes = new CharacterSelectorMode[4];
        // Every active slot is a CPU and the rest are OFF, so the demo needs no input.
        for (int i = 0; i < 4; ++i)
        {
            if (i >= numberOfPlayers)
            {
                instance.playerModes[i] = CharacterSelectorMode.OFF;
            }
            else
            {
                instance.playerModes[i] = CharacterSelectorMode.CPU;
            }
        }


        // When a FadePixelScreen object exists, its SpriteCameraFade loads LevelDM from the fade's
        // completion callback; otherwise LevelDM loads at once.
        if (GameObject.Find("FadePixelScreen") != null)
        {
            SpriteCameraFade fader = GameObject.Find("FadePixelScreen").GetComponent<SpriteCameraFade>();
            fader.StartFade(new Color(0, 0, 0, 1), 1, () => SceneManager.LoadScene("LevelDM"));
        }
        else
        {
            SceneManager.LoadScene("LevelDM");
        }
    }

    /// <summary>
    /// Builds an opponent order and a level order from IDs 0 to 7, reordering each list with a
    /// random comparison. It then removes the player's own ID from the opponents, leaving seven
    /// opponents and eight levels when a_Player is in range.
    /// </summary>
    public void InitializeArcade(int a_Player)
    {
        List<int> m_wholeList = new List<int>();
        List<int> m_wholeList2 = new List<int>();
        for (int i = 0; i < 8; ++i)
        {
            m_wholeList.Add(i);
            m_wholeList2.Add(i);
        }

        m_wholeList.Sort((x, y) => Random.Range(-1, 2));
        m_wholeList2.Sort((x, y) => Random.Range(-1, 2));
        m_wholeList.Remove(a_Player);

        m_ArcadeOpponents = m_wholeList.ToArray();
        m_ArcadeLevels = m_wholeList2.ToArray();
        m_ArcadeCurrentOpponent = 0;
        m_ArcadePlayer = a_Player;
    }

    /// <summary>
    /// Destroys the slot's action set unless it is the shared menuActions, then empties the slot
    /// either way.
    /// </summary>
    public void ResetDevice(int a_DeviceID)
    {
        if (playerActions[a_DeviceID] != null && playerActions[a_DeviceID] != menuActions)
        {
            playerActions[a_DeviceID].Destroy();
        }
        playerActions[a_DeviceID] = null;
    }

    public void ResetMenuDevice()
    {
        if (menuActions != null)
        {
            menuActions.Destroy();
        }
        menuActions = null;
    }

    public void InitializeDevice(int a_DeviceID, InputDevice a_Device)
    {
        // A controller device gets controller bindings only; a device of any other class gets
        // keyboard bindings only.
        playerActions[a_DeviceID] = createActionSet(a_Device.DeviceClass != InputDeviceClass.Controller, a_Device.DeviceClass == InputDeviceClass.Controller);
        playerActions[a_DeviceID].Device = a_Device;
        playerActions[a_DeviceID].ClearInputState();
    }

    public void InitializeMenuDevice(InputDevice a_Device)
    {
        menuActions = createActionSet(a_Device.DeviceClass != InputDeviceClass.Controller, a_Device.DeviceClass == InputDeviceClass.Controller);
        menuActions.Device = a_Device;
    }

    /// <summary>
    /// Each action gets its keyboard binding and/or controller bindings: arrows, Space, A, S, D,
    /// the Shift keys and Return; or the D-pad and left stick, the four action buttons, the bumpers
    /// and triggers, and Command or Menu.
    /// </summary>
    private ActionSet createActionSet(bool a_IncludeKeyboard, bool a_IncludeController)
    {
        ActionSet res = new ActionSet();

        if (a_IncludeKeyboard)
        {
            res.Left.AddDefaultBinding(Key.LeftArrow);
        }
        if (a_IncludeController)
        {
            res.Left.AddDefaultBinding(InputControlType.DPadLeft);
            res.Left.AddDefaultBinding(InputControlType.LeftStickLeft);
        }

        if (a_IncludeKeyboard)
        {
            res.Right.AddDefaultBinding(Key.RightArrow);
        }
        if (a_IncludeController)
        {
            res.Right.AddDefaultBinding(InputControlType.DPadRight);
            res.Right.AddDefaultBinding(InputControlType.LeftStickRight);
        }

        if (a_IncludeKeyboard)
        {
            res.Up.AddDefaultBinding(Key.UpArrow);
        }
        if (a_IncludeController)
        {
            res.Up.AddDefaultBinding(InputControlType.DPadUp);
            res.Up.AddDefaultBinding(InputControlType.LeftStickUp);
        }

        if (a_IncludeKeyboard)
        {
            res.Down.AddDefaultBinding(Key.DownArrow);
        }
        if (a_IncludeController)
        {
            res.Down.AddDefaultBinding(InputControlType.DPadDown);
            res.Down.AddDefaultBinding(InputControlType.LeftStickDown);
        }

        if (a_IncludeKeyboard)
        {
            res.Jump.AddDefaultBinding(Key.Space);
        }
        if (a_IncludeController)
        {
            res.Jump.AddDefaultBinding(InputControlType.Action1);
        }

        if (a_IncludeKeyboard)
        {
            res.Shoot.AddDefaultBinding(Key.A);
        }
        if (a_IncludeController)
        {
            res.Shoot.AddDefaultBinding(InputControlType.Action3);
        }

        if (a_IncludeKeyboard)
        {
            res.Shield.AddDefaultBinding(Key.S);
        }
        if (a_IncludeController)
        {
            res.Shield.AddDefaultBinding(InputControlType.Action2);
        }

        if (a_IncludeKeyboard)
        {
            res.Throw.AddDefaultBinding(Key.D);
        }
        if (a_IncludeController)
        {
            res.Throw.AddDefaultBinding(InputControlType.Action4);
        }

        if (a_IncludeKeyboard)
        {
            res.LeftSuper.AddDefaultBinding(Key.LeftShift);
        }
        if (a_IncludeController)
        {
            res.LeftSuper.AddDefaultBinding(InputControlType.LeftBumper);
            res.LeftSuper.AddDefaultBinding(InputControlType.LeftTrigger);
        }

        if (a_IncludeKeyboard)
        {
            res.RightSuper.AddDefaultBinding(Key.RightShift);
        }
        if (a_IncludeController)
        {
            res.RightSuper.AddDefaultBinding(InputControlType.RightBumper);
            res.RightSuper.AddDefaultBinding(InputControlType.RightTrigger);
        }

        if (a_IncludeKeyboard)
        {
            res.Start.AddDefaultBinding(Key.Return);
        }
        if (a_IncludeController)
        {
            res.Start.AddDefaultBinding(InputControlType.Command);
            res.Start.AddDefaultBinding(InputControlType.Menu);
        }

        res.m_IsKeyboard = a_IncludeKeyboard;
        res.m_IsController = a_IncludeController;

        // Only keyboard sets load custom bindings. The PlayerPrefs "Bindings" string is used
        // unless the cloud file returns an entry, and nothing loads when the result is empty.
        if (a_IncludeKeyboard)
        {
            string path = string.Empty;
            if (PlayerPrefs.HasKey("Bindings"))
            {
                path = PlayerPrefs.GetString("Bindings");
            }
            List<string> cloudbindings = new List<string>();
            SteamHandler.ReadFromCloud("SRS_bindings_save.dat", 1024, 1, cloudbindings);
            if (cloudbindings.Count != 0)
            {
                path = cloudbindings[0];
            }
            if (!string.IsNullOrEmpty(path))
            {
                res.Load(path);
            }
        }

        return res;
    }

    /// <summary>
    /// A cloud save, when present, supplies six fields in a fixed order: language, tips, resolution
    /// index, width, height, windowed. Each is written through to PlayerPrefs. The values are then
    /// read back, with entry 3 of the resolution tables as the default.
    /// </summary>
    public void InitializeOptions()
    {
        // LOad from the cloud in priority
         List<string> options = new List<string>();
         SteamHandler.ReadFromCloud("SRS_options_save.dat", 1024, 6, options);
         if (options.Count > 0)
         {
             SetValue(ConstantDefs.FIELD_LANGUAGE, options[0], true);
             SetValue(ConstantDefs.FIELD_TIPS, options[1], true);
             SetValue("Resolution", options[2], true);
             SetValue("Resolution_Width", options[3], true);
             SetValue("Resolution_Height", options[4], true);
             SetValue("Windowed", options[5], true);
         }


        int resolution = int.Parse(GetValue("Resolution", true, 3.ToString()));
        int width = int.Parse(GetValue("Resolution_Width", true, ConstantDefs.RESOLUTION_WIDTHS[3].ToString()));
        int height = int.Parse(GetValue("Resolution_Height", true, ConstantDefs.RESOLUTION_HEIGHTS[3].ToString()));
        // The stored flag is inverted: "0" means windowed, and a missing value defaults to "0",
        // which is windowed.
        bool windowed = (GetValue("Windowed", true, "0") == "0") ? true : false;

        SetValue("Resolution", resolution.ToString(), true);
        SetValue("Windowed", windowed ? "0" : "1", true);
        // The screen size comes from the stored width and height; the resolution index is only
        // saved again.
        Screen.SetResolution(width, height, windowed);

    }

    /// <summary>
    /// Joins the six fields in the same order InitializeOptions reads them, separated by '|', and
    /// drops the trailing separator, giving for example "en|1|3|1920|1080|0". A null value leaves
    /// an empty field.
    /// </summary>
    public void SaveOptionsToCloud()
    {
        string save = string.Empty;
        save += GetValue(ConstantDefs.FIELD_LANGUAGE) + '|';
        save += GetValue(ConstantDefs.FIELD_TIPS) + '|';
        save += GetValue("Resolution") + '|';
        save += GetValue("Resolution_Width") + '|';
        save += GetValue("Resolution_Height") + '|';
        save += GetValue("Windowed") + '|';

        save = save.Substring(0, save.Length - 1);

        SteamHandler.SaveToCloud("SRS_options_save.dat", save);
    }

    /// <summary>
    /// Pauses the match unless there is no PlayerManager, the game is over, or the demo is running.
    /// Any current system message is then replaced by a new one with the localized "disconnected"
    /// text and the device name.
    /// </summary>
    void notifyDeviceDetached(InputDevice a_Device)
    {
        PlayerManager m_manager = GameObject.FindObjectOfType<PlayerManager>();
        if (m_manager != null && m_manager.currentState != ConstantDefs._MATCH_MAKING_STATES.GAME_OVER && !instance.m_demo)
        {
            m_manager.onPause(true);
        }
        if (m_CurrentMessage != null && m_CurrentMessage.gameObject != null)
        {
            Destroy(m_CurrentMessage.gameObject);
        }
        m_CurrentMessage = ((GameObject)Instantiate(Resources.Load("SystemMessage"), Vector3.zero, Quaternion.identity)).GetComponent<SystemMessage>();
        m_CurrentMessage.Initialize(LocalizationManager.instance.GetText(ConstantDefs.TXT_DEVICE_DISCONNECTED), a_Device.Name);
    }

    /// <summary>
    /// Replaces the current message with a "connected" one and leaves the pause state unchanged.
    /// </summary>
    void notifyDeviceAttached(InputDevice a_Device)
    {
        if (m_CurrentMessage != null && m_CurrentMessage.gameObject != null)
        {
            Destroy(m_CurrentMessage.gameObject);
        }
        m_CurrentMessage = ((GameObject)Instantiate(Resources.Load("SystemMessage"), Vector3.zero, Quaternion.identity)).GetComponent<SystemMessage>();
        m_CurrentMessage.Initialize(LocalizationManager.instance.GetText(ConstantDefs.TXT_DEVICE_CONNECTED), a_Device.Name);
    }
}
