// The host's part of the scenes: the objects that each scene's scripts look up by name, tag or type,
// as the editor's scene files would hold them. No game logic lives here.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using InControl;
using UnityEngine;
using UnityEngine.Audio;

public static partial class Scenes
{
    /// <summary>
    /// The keyboard as InControl's keyboard profile presents it: a device whose buttons are the keys
    /// of the players' keyboard bindings. One for the process, as InControl's device list is.
    /// </summary>
    public static readonly InputDevice Keyboard = new UnityInputDevice("Keyboard", new Dictionary<InputControlType, KeyCode>
    {
        { InputControlType.Action1, KeyCode.Space }, { InputControlType.Action2, KeyCode.S }, { InputControlType.Action3, KeyCode.A },
        { InputControlType.Action4, KeyCode.D }, { InputControlType.LeftBumper, KeyCode.LeftShift }, { InputControlType.RightBumper, KeyCode.RightShift },
        { InputControlType.Command, KeyCode.Return }, { InputControlType.DPadLeft, KeyCode.LeftArrow }, { InputControlType.DPadRight, KeyCode.RightArrow },
        { InputControlType.DPadUp, KeyCode.UpArrow }, { InputControlType.DPadDown, KeyCode.DownArrow },
    });

    /// <summary>The persistent services of the boot scene; each keeps itself across loads.</summary>
    public static void Boot()
    {
        // The project's settings: the user layers the game names, and the 2D physics of its pixel world.
        EngineHost.NameLayer(8, "Middleground");
        EngineHost.NameLayer(9, "LaserObstacle");
        EngineHost.NameLayer(10, "Decals");
        Physics2D.gravity = new Vector2(0, -900);
        // A ray leaves the collider it starts in: the fighters' rays start inside their own body.
        Physics2D.queriesStartInColliders = false;
        // InControl's manager sets up its devices before the game's scripts wake.
        InputManager.AttachDevice(Keyboard);
        // m_mandatoryItems is a serialized list: empty, not null, as the editor holds it.
        new GameObject("_PermanentGameProperties").AddComponent<PermanentGameProperties>().m_mandatoryItems = new System.Collections.Generic.List<string>();
        // The team colors of the fighters' markers, one per team.
        PermanentGameProperties.instance.m_TeamColors = new[] { Color.red, Color.blue, Color.green, Color.yellow };
        // The standard rules: shield, crates and supers on; only-melee and sudden death off.
        PermanentGameProperties.instance.m_CurrentGameMask = 1 << ConstantDefs.FLAG_CANSHIELD | 1 << ConstantDefs.FLAG_HASCRATES | 1 << ConstantDefs.FLAG_CANUSESUPER;

        // One AudioSource per sound id of ConstantDefs, and the mixer the volume options drive.
        var sound = new GameObject("SoundManager");
        int ids = typeof(ConstantDefs).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(f => f.Name.StartsWith("SOUND_") && f.FieldType == typeof(int) && f.IsLiteral)
            .Max(f => (int)f.GetRawConstantValue()) + 1;
        for (int i = 0; i < ids; i++) sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>().m_mixer = new AudioMixer();

        // Inspector fields are set before Awake: the object wakes when activated. Column order of the
        // texts table: English, then French.
        var localization = new GameObject("LocalizationManager");
        localization.SetActive(false);
        localization.AddComponent<LocalizationManager>().m_languages = new[]
        {
            new Language { m_code = "en", m_label = "English" },
            new Language { m_code = "fr", m_label = "Français" },
        };
        localization.SetActive(true);
        new GameObject("ProgressionManager").AddComponent<ProgressionManager>();
        // GameStatusManager keeps no object of its own: it shares the narrative engine's, which persists.
        var narrative = new GameObject("NarrativeEngineManager");
        narrative.AddComponent<NarrativeEngineManager>();
        narrative.AddComponent<GameStatusManager>();
        new GameObject("LevelManager").AddComponent<LevelManager>();
        new GameObject("TipsManager").AddComponent<TipsManager>();
        new GameObject("SkillsManager").AddComponent<SkillsManager>();
        PoolPrefabs();
        new GameObject("CustomInputManager").AddComponent<CustomInputManager>();
        MenuPrefabs();
        StagePrefabs();
        FighterPrefabs();
        StoryPrefabs();
        MatchPrefabs();
        new GameObject("_CharacterCollection").AddComponent<CharacterCollection>();
        // The Steam overlay's pause, kept across loads with the game's properties.
        PermanentGameProperties.instance.gameObject.AddComponent<SteamHandler>();
    }

    /// <summary>Builds the named scene's objects; false for a scene the start does not build.</summary>
    public static bool Build(string a_scene)
    {
        switch (a_scene)
        {
            case "Splash":
                Fade("FadePixelScreen");
                new GameObject("SplashScreenManager").AddComponent<SplashScreenManager>();
                return true;
            case "Disclaimer":
                Fade("FadePixelScreen");
                new GameObject("DisclaimerManager").AddComponent<DisclaimerManager>();
                return true;
            case "MainTitle":
                MainTitle();
                return true;
            case "Menu":
                MenuScene();
                return true;
            case "LevelPresenter":
                LevelPresenter();
                return true;
            case "Story":
                StoryScene();
                return true;
            case "Loading":
                LoadingScene();
                return true;
            case "LevelTutorial":
                TutorialLevel();
                return true;
            case "CharacterSelect":
                CharacterSelectScene();
                return true;
            case "LevelDM":
                LevelScene(typeof(PlayerManager));
                return true;
            case "LevelPractice":
                LevelScene(typeof(PlayerManagerPractice));
                return true;
            case "Arcade":
                ArcadeScene();
                return true;
            case "ChapterTitle":
                ChapterTitleScene();
                return true;
            case "ChapterResults":
                ChapterResultsScene();
                return true;
            case "Victory":
                VictoryScene();
                return true;
            default:
                return false;
        }
    }

    static SpriteCameraFade Fade(string a_name)
    {
        var go = new GameObject(a_name);
        go.AddComponent<tk2dSprite>();
        return go.AddComponent<SpriteCameraFade>();
    }
}
