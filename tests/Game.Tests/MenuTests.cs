/*
 * Drives the boot scenes and menus through simulated key presses and checks what they leave
 * behind: the menu and item on show, sounds, panels, values in PermanentGameProperties and
 * PlayerPrefs, and the save files under the data folder's SteamCloud directory. The constructor
 * boots the scenes before each test, and most tests then call ToMenu to get past the title. MoveTo
 * and Choose read the current view's item list to work out how many arrow presses reach a named
 * item. The loaded list collects scene names in load order, so tests wait on it with RunUntil and
 * compare it whole.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : TestHost
{
    public MenuTests() { Scenes.Boot(); }

    static MenuHandler View => MenuManager.instance.currentMenuView;
    static string Item => View.m_items[View.currentItem].m_menuOption.m_name;
    /// <summary>
    /// True when the named menu's view is the view the MenuManager shows now.
    /// </summary>
    static bool Showing(string a_menu) => MenuManager.instance.m_menus[a_menu].m_view == View;
    static string Value(string a_key) => PermanentGameProperties.instance.GetValue(a_key);
    /// <summary>
    /// The tests pass a SoundManager.SOUND value as the index into the SoundManager object's
    /// AudioSource components.
    /// </summary>
    static AudioSource Sound(int a_id) => GameObject.Find("SoundManager").GetComponents<AudioSource>()[a_id];
    /// <summary>
    /// Looks only among PanelManager's direct children; activeSelf reads the panel's own flag, not
    /// whether its parents are active.
    /// </summary>
    static bool Shown(string a_panel) => GameObject.Find("PanelManager").transform.FindChild(a_panel).gameObject.activeSelf;

    static void MoveTo(string a_item)
    {
        // Items with no menu option are skipped by the search. Example: at index 3 with the target
        // at index 1, delta is -2, which gives two UpArrow presses.
        int delta = View.m_items.FindIndex(i => i.m_menuOption != null && i.m_menuOption.m_name == a_item) - View.currentItem;
        Press(delta > 0 ? KeyCode.DownArrow : KeyCode.UpArrow, System.Math.Abs(delta));
    }

    /// <summary>Moves to the named item, chooses it and lets the flash and the slide play.</summary>
    static void Choose(string a_item)
    {
        MoveTo(a_item);
        Press(KeyCode.Space);
        EngineHost.RunSeconds(1f);
    }

    /// <summary>
    /// Two frames let the title start before Return is pressed. It then waits up to a second for
    /// Menu, and one more second before the first menu key.
    /// </summary>
    void ToMenu()
    {
        EngineHost.LoadSceneNow("MainTitle");
        EngineHost.RunFrames(2);
        Press(KeyCode.Return);
        Assert.True(EngineHost.RunUntil(() => loaded.Contains("Menu"), 1f));
        EngineHost.RunSeconds(1f);
    }

    [Fact]
    public void TitleOpensTheMenuOnStartAndPlaysTheDemoWhenLeftAlone()
    {
        EngineHost.LoadSceneNow("MainTitle");
        // Stops just under TIME_DEMO of idle time, so no menu keyboard has been picked yet, and
        // the demo must load within the next 1.5 seconds.
        EngineHost.RunSeconds(ConstantDefs.TIME_DEMO - 0.1f);
        Assert.Null(PermanentGameProperties.instance.menuActions);
        Assert.True(EngineHost.RunUntil(() => loaded.Contains("LevelDM"), 1.5f));
        Assert.True(PermanentGameProperties.instance.m_demo);
        Assert.Equal("TEAM_SHOOTOUT", Value("mode"));

        // Loading the title again clears the demo flag.
        EngineHost.LoadSceneNow("MainTitle");
        EngineHost.RunFrames(2);
        Assert.False(PermanentGameProperties.instance.m_demo);
        Press(KeyCode.Return);
        // Return loads Menu at once: the active scene is checked with no frames run in between.
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.NotNull(PermanentGameProperties.instance.menuActions);

        // A pad plugged in, as InControl reports it, is told on the GUI camera.
        var pad = new InControl.InputDevice("Pad");
        InControl.InputManager.AttachDevice(pad);
        // The connection message is a cloned object under the GUI camera; the pad is detached
        // again afterwards.
        Assert.Equal("Controller connected", GameObject.Find("tk2dGUICamera/SystemMessage(Clone)/Root/Message").GetComponent<tk2dTextMesh>().text);
        InControl.InputManager.DetachDevice(pad);
    }

    [Fact]
    public void KeysMoveTheSelectionOpenSubmenusRefuseLockedItemsGoBackAndLaunchWithTheSetters()
    {
        ToMenu();
        Assert.True(Showing("Main"));
        Assert.Equal("Story", Item);
        // Up on the first item stays put, so the list does not wrap. The moves below show the
        // order Story, Arcade, Versus.
        Press(KeyCode.UpArrow);
        Assert.Equal("Story", Item);
        Press(KeyCode.DownArrow, 2);
        Assert.Equal("Versus", Item);
        Press(KeyCode.UpArrow);
        Assert.Equal("Arcade", Item);

        Choose("Versus");
        Assert.True(Showing("Versus"));
        Assert.Equal("Versus", GameObject.Find("AnchorTitle/Title").GetComponent<tk2dTextMesh>().text);
        Choose("Back");
        Assert.True(Showing("Main"));

        Choose("Versus");
        MoveTo("KeepTheLoot");
        Assert.Equal("Win 10 versus matches to unlock", View.transform.Find("Cursor/UnlockTm").GetComponent<tk2dTextMesh>().text);
        // A raw key press and a single frame, so the error sound is checked while it is still
        // playing.
        EngineHost.PressKey(KeyCode.Space);
        EngineHost.Frame();
        Assert.True(Sound(SoundManager.SOUND.ERROR_ACTION).isPlaying);
        EngineHost.RunSeconds(1f);
        Assert.True(Showing("Versus"));
        Assert.Equal("lock_menu_double", View.GetComponentInChildren<tk2dSlicedSprite>().CurrentSpriteName);
        // S goes back one level, here from Versus to Main.
        Press(KeyCode.S);
        EngineHost.RunSeconds(1f);
        Assert.True(Showing("Main"));

        Choose("Versus");
        Choose("Rounds");
        Press(KeyCode.RightArrow);
        MoveTo("Timeout");
        Press(KeyCode.RightArrow);
        // timeLimit is still unset before the launch. The mode item then writes the values checked
        // below, with rounds at 3 and timeout at 0 from the two right presses.
        Assert.Null(Value("timeLimit"));
        Choose("FreeForAll");
        Assert.True(loaded.Contains("CharacterSelect"));
        Assert.Equal(new[] { "SHOOTOUT", "true", "LevelDM", "3", "60", "0", "1" },
            new[] { "mode", "team", "levelScene", "nbWinningRounds", "timeLimit", "timeout", "speed" }.Select(Value));
    }

    [Fact]
    public void OptionsSetTheVolumeStepsTheResolutionAndTheLanguageAndTipsWhichAreSavedAndSentToTheCloud()
    {
        ToMenu();
        Choose("Options");
        Choose("Sound");
        Assert.Equal(8, View.m_items[0].currentValue);
        // Nine left presses from 8 reach the floor, where BGMVolume is -50. One right press then
        // gives level 1, or -16 in the mixer, and PlayerPrefs stores the level rather than the
        // decibels.
        Press(KeyCode.LeftArrow, 9);
        SoundManager.instance.m_mixer.GetFloat("BGMVolume", out float volume);
        Assert.Equal(-50f, volume);
        Press(KeyCode.RightArrow);
        SoundManager.instance.m_mixer.GetFloat("BGMVolume", out volume);
        Assert.Equal(-16f, volume);
        Assert.Equal(1, PlayerPrefs.GetInt("BGMVolume"));
        Choose("Back");

        Choose("Graphics");
        Assert.Equal("1920x1080", View.m_items[0].textMesh.m_text.text);
        // Left steps from 1920x1080 to 1366x768, saved as "2". The right press on Windowed turns
        // it to Yes, so Apply leaves full screen.
        Press(KeyCode.LeftArrow);
        MoveTo("Windowed");
        Press(KeyCode.RightArrow);
        Choose("Apply");
        Assert.Equal((1366, 768, false), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Equal("2", PlayerPrefs.GetString("Resolution"));
        Choose("Back");
        Choose("Graphics");
        Assert.Equal(new[] { "1366x768", "Yes" }, View.m_items.Take(2).Select(i => i.textMesh.m_text.text));
        Choose("Back");

        Choose("Game");
        Assert.Equal("English", View.m_items[0].textMesh.m_text.text);
        Press(KeyCode.RightArrow);
        MoveTo("Tips");
        Press(KeyCode.LeftArrow);
        Choose("Apply");
        // Applying the game options reloads Menu, which is why Menu appears twice in loaded.
        Assert.Equal(new[] { "MainTitle", "Menu", "Menu" }, loaded);
        Assert.Equal("fr", LocalizationManager.instance.GetCurrentLanguage().m_code);
        Assert.Equal("0", PlayerPrefs.GetString("Tips"));
        // The options file in the SteamCloud folder ends with the values set above, checked as one
        // pipe-separated tail.
        Assert.EndsWith("|1|0|2|1366|768|1", File.ReadAllText(Path.Combine(dataFolder, "SteamCloud", "SRS_options_save.dat")));
        EngineHost.RunSeconds(1f);
        // After the reload the first main item reads in French.
        Assert.Equal("Histoire", View.m_items[0].textMesh.m_text.text);
    }

    [Fact]
    public void CustomPresetsCycleToggleItemsSaveAndStartTheMatchWithTheirFlagsAndForbiddenItems()
    {
        ToMenu();
        Choose("Versus");
        Choose("Custom");
        Assert.True(Shown("PanelCustom"));
        Assert.Equal(new[] { "Rounds", "Time" }, View.m_items.Take(2).Select(i => i.m_menuOption.m_name));
        // The selected preset's label is drawn at full alpha and the others at 0.35.
        System.Func<int, float> preset = i => GameObject.Find("Custom" + i).GetComponent<tk2dTextMesh>().color.a;
        CustomGameItem grenade = GameObject.Find("grenade").GetComponent<CustomGameItem>();

        Press(KeyCode.RightShift);
        Assert.Equal(new[] { 0.35f, 1f, 0.35f, 0.35f }, Enumerable.Range(0, 4).Select(preset));
        Press(KeyCode.RightArrow);
        // A change is saved to PlayerPrefs at once, under the selected preset's prefix.
        Assert.Equal("3", PlayerPrefs.GetString("CUSTOM1_nbWinningRounds"));
        Press(KeyCode.DownArrow, 2);
        Press(KeyCode.RightArrow);
        Press(KeyCode.Space);
        Assert.False(grenade.Active);
        Assert.Equal(0, PlayerPrefs.GetInt("CUSTOM1_grenade"));
        Press(KeyCode.DownArrow);
        Press(KeyCode.RightArrow, 2);
        Press(KeyCode.Space);

        // Presets wrap: three right shifts go from 1 through 2 and 3 to 0, and three left shifts
        // from 0 go through 3 and 2 to 1. Each preset brings back its own rounds and grenade
        // state.
        Press(KeyCode.RightShift, 3);
        Assert.Equal(1f, preset(0));
        Assert.True(grenade.Active);
        Assert.Equal("2", Value("nbWinningRounds"));
        Press(KeyCode.LeftShift, 3);
        Assert.Equal(1f, preset(1));
        Assert.False(grenade.Active);
        Assert.Equal("3", Value("nbWinningRounds"));

        // Return launches with preset 1, carrying its mode, forbidden items and flags into
        // PermanentGameProperties.
        Press(KeyCode.Return);
        Assert.True(EngineHost.RunUntil(() => loaded.Contains("CharacterSelect"), 1f));
        Assert.Equal("TEAM_SHOOTOUT", Value("mode"));
        Assert.Equal(new[] { "grenade" }, PermanentGameProperties.instance.m_forbiddenItems);
        Assert.True(PermanentGameProperties.instance.CheckFlag(ConstantDefs.FLAG_ONLYMELEE));
        Assert.True(PermanentGameProperties.instance.CheckFlag(ConstantDefs.FLAG_HASCRATES));
        Assert.False(PermanentGameProperties.instance.CheckFlag(ConstantDefs.FLAG_SUDDENTDEATH));
        // The customs save holds every preset's entries, including preset 0's untouched grenade.
        string cloud = File.ReadAllText(Path.Combine(dataFolder, "SteamCloud", "SRS_customs_save.dat"));
        Assert.Contains("|CUSTOM1_nbWinningRounds,3|", cloud);
        Assert.Contains("|CUSTOM1_grenade,0|", cloud);
        Assert.Contains("|CUSTOM0_grenade,1|", cloud);
    }

    static AchievementView[] Cards() => GameObject.Find("AchievementsAnchor").GetComponentsInChildren<AchievementView>();
    /// <summary>
    /// A card counts as visible only when its title is fully opaque.
    /// </summary>
    static bool Visible(AchievementView a_card) => a_card.transform.FindChild("Title").GetComponent<tk2dTextMesh>().color.a == 1f;

    [Fact]
    public void AchievementsListACategoryFourAtATimeLockedOrNotAndTheBumpersSwitchToUnlockables()
    {
        EngineHost.RunFrames(1);
        // One games-won step shows up below as Versus (1/5).
        ProgressionManager.instance.UpdateVariable("SHOOTOUT_TotalGamesWon", 1);
        ToMenu();
        Choose("Extras");
        Choose("Achievements");
        Assert.True(Showing("Achievements"));
        Assert.Equal(new[] { "TUTORIAL", "DOUBLE_JUMPS" }, Cards().Select(c => c.m_achievement.m_title));

        Press(KeyCode.DownArrow);
        Assert.Equal("Versus (1/5)", View.m_items[1].textMesh.m_text.text);
        AchievementView[] cards = Cards();
        Assert.Equal(new[] { "FIRST_WIN", "TEN_WINS", "ONE_VS_THREE", "DOUBLE_KILLS", "LOOT_WIN" }, cards.Select(c => c.m_achievement.m_title));
        // The category has five cards, but only four show at a time; the fourth sits at Anchor3.
        Assert.Equal(new[] { true, true, true, true, false }, cards.Select(Visible));
        Assert.Equal(GameObject.Find("Anchor3").transform.position, cards[3].transform.position);
        Assert.True(cards[0].transform.FindChild("BG_OK").gameObject.activeSelf);
        Assert.True(cards[1].transform.FindChild("BG_KO").gameObject.activeSelf);
        Assert.Equal("achv_frame_top_KO", GameObject.Find("BottomAchievement").GetComponent<tk2dSprite>().CurrentSpriteName);

        // Right scrolls the page: the first card hides and the fifth moves to Anchor3.
        Press(KeyCode.RightArrow);
        Press(KeyCode.DownArrow);
        Assert.Equal(new[] { false, true, true, true, true }, cards.Select(Visible));
        Assert.Equal(GameObject.Find("Anchor3").transform.position, cards[4].transform.position);
        Assert.Equal("achv_frame_top_OK", GameObject.Find("TopAchievement").GetComponent<tk2dSprite>().CurrentSpriteName);
        Press(KeyCode.LeftArrow);
        Press(KeyCode.DownArrow);
        Assert.Equal("Arcade", Item);

        // The bumpers switch between Achievements and Unlockables, each with a second for the
        // switch.
        Press(KeyCode.RightShift);
        EngineHost.RunSeconds(1f);
        Assert.True(Showing("Unlockables"));
        AchievementView boss = Cards().Single();
        Assert.Equal("CHAR_BOSS", boss.m_achievement.m_title);
        Assert.True(boss.transform.FindChild("BG_KO").gameObject.activeSelf);
        Press(KeyCode.LeftShift);
        EngineHost.RunSeconds(1f);
        Assert.True(Showing("Achievements"));

        Press(KeyCode.S);
        Assert.True(Shown("PanelMenu"));
        Assert.False(Shown("PanelAchievements"));
    }

    [Fact]
    public void ControlsAndCreditsPanelsLeaveOnShieldAndThirtySecondsIdleReturnToTheTitle()
    {
        ToMenu();
        Choose("Extras");
        Choose("Controls");
        Assert.True(Shown("PanelControls"));
        Assert.True(Showing("ControlsMenu"));
        Assert.Equal("Jump: Space / A", View.m_items[1].textMesh.m_text.text);
        Press(KeyCode.S);
        EngineHost.RunSeconds(1f);
        Assert.True(Shown("PanelMenu"));
        Assert.True(Showing("Main"));

        Choose("Extras");
        Choose("Credits");
        Assert.True(Shown("PanelCredits"));
        Press(KeyCode.S);
        Assert.True(Shown("PanelMenu"));

        // The key press between the two waits restarts the idle count, so 29.5 seconds later the
        // title has not loaded yet. Within the next second the count reaches thirty and MainTitle
        // loads as the third scene.
        EngineHost.RunSeconds(29.5f);
        Press(KeyCode.DownArrow);
        EngineHost.RunSeconds(29.5f);
        Assert.Equal(new[] { "MainTitle", "Menu" }, loaded);
        Assert.True(EngineHost.RunUntil(() => loaded.Count == 3, 1f));
        Assert.Equal("MainTitle", loaded[2]);
    }

    [Fact]
    public void EveryCustomPresetIsRestoredFromTheCloudOnAFreshInstall()
    {
        ToMenu();
        Choose("Versus");
        Choose("Custom");
        // Two right shifts from preset 0 select preset 2; its rounds are raised, and the launch
        // saves it.
        Press(KeyCode.RightShift, 2);
        Press(KeyCode.RightArrow);
        Press(KeyCode.Return);
        Assert.True(EngineHost.RunUntil(() => loaded.Contains("CharacterSelect"), 1f));

        // A day later, on a fresh install.
        string cloud = Path.Combine(dataFolder, "SteamCloud", "SRS_customs_save.dat");
        string saved = File.ReadAllText(cloud);
        // The first field's second comma-separated part is rewritten as a time one day earlier, in
        // the cloud format.
        File.WriteAllText(cloud, saved.Replace(saved.Split('|')[0].Split(',')[1], System.DateTime.Now.AddDays(-1).ToString(SteamHandler.CLOUD_DATETIME_FORMAT)));
        // Deleting PlayerPrefs.txt and resetting the engine stand for a fresh install. The data
        // folder and the scene hook are set again before booting, and loaded is cleared so that
        // ToMenu sees only the new run's scenes.
        File.Delete(Path.Combine(dataFolder, "PlayerPrefs.txt"));
        EngineHost.Reset();
        EngineHost.DataFolder = dataFolder;
        EngineHost.SceneLoaded += name => { loaded.Add(name); Scenes.Build(name); };
        Scenes.Boot();
        loaded.Clear();
        ToMenu();
        Choose("Versus");
        Choose("Custom");
        Press(KeyCode.RightShift, 2);
        // Preset 2 comes back from the cloud with its 3 rounds.
        Assert.Equal("3", ((CustomEnumMenuItem)View.m_items[0]).getCurrentValue());
        // Once restored, the local copy is the newer one: a reset keeps the defaults.
        Press(KeyCode.A);
        Assert.Equal("2", ((CustomEnumMenuItem)View.m_items[0]).getCurrentValue());
    }
}
