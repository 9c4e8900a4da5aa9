/*
 * Boots the game before each test while collecting every engine log message, then checks four
 * things. The boot and later scene loads must log no errors or warnings. Each service singleton
 * must survive a scene load and destroy any later copy. Texts must follow the language, and level,
 * tip and skill lookups must answer from their data. The Test component must log its interpolation
 * and condition results. Every test starts from the state left by the constructor's boot and two
 * frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests : TestHost
{
    /// <summary>
    /// Each logged message in arrival order; the tests search it for exact lines.
    /// </summary>
    readonly List<string> logs = new List<string>();

    public BootTests()
    {
        // Subscribed before Boot so that messages logged during the boot itself are kept too.
        EngineHost.Logged += (type, message) => logs.Add(message);
        Scenes.Boot();
        // Each test body starts only after these two frames have run.
        EngineHost.RunFrames(2);
    }

    [Fact]
    public void BootLoadsEveryServiceQuietlyKeepsThemAcrossLoadsAndDropsSecondCopies()
    {
        Assert.Equal(0, EngineHost.ErrorCount);
        Assert.Equal(0, EngineHost.WarningCount);

        EngineHost.LoadSceneNow("Splash");
        EngineHost.RunFrames(1);
        Assert.True(GameStatusManager.instance != null && CharacterCollection.instance != null);

        System.Type[] singletons = { typeof(PermanentGameProperties), typeof(LocalizationManager), typeof(ProgressionManager), typeof(GameStatusManager), typeof(CharacterCollection) };
        // Records the live instance of each service before the copies appear, for the comparison
        // below.
        object[] first = singletons.Select(t => (object)Object.FindObjectOfType(t)).ToArray();
        // Each copy gets its own GameObject, so the check below covers the whole object, not just
        // the component.
        GameObject[] copies = singletons.Select(t => new GameObject("Copy").AddComponent(t).gameObject).ToArray();
        EngineHost.RunFrames(1);
        // Unity's overloaded == reports a destroyed object as null, so this passes only when every
        // copy's object was removed within one frame.
        Assert.All(copies, copy => Assert.True(copy == null));
        // The instance properties must still return the originals, so no copy replaced them.
        Assert.Equal(first, new object[] { PermanentGameProperties.instance, LocalizationManager.instance, ProgressionManager.instance, GameStatusManager.instance, CharacterCollection.instance });
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void TextsFollowTheCurrentLanguageAndAnUnknownKeyShowsItself()
    {
        LocalizationManager loc = LocalizationManager.instance;
        Assert.Equal("PRESS START now", loc.LocalizeText("#START_GAME# now"));
        Assert.Equal("Rooftops", loc.GetText("LVL_0"));

        var label = new GameObject("Label");
        label.AddComponent<tk2dTextMesh>().text = "#TO_TEAM# %1";
        // The parameter is itself a key, so "#LVL_6#" becomes "Bank" and fills %1.
        label.AddComponent<LocalizedText>().UpdateParameters("#LVL_6#");
        Assert.Equal("To team Bank", label.GetComponent<tk2dTextMesh>().text);

        // The existing label is re-rendered without another call, and the choice is saved as "1".
        loc.ChangeLanguage(1);
        Assert.Equal("Vers l'équipe Banque", label.GetComponent<tk2dTextMesh>().text);
        Assert.Equal("Toits", loc.GetText("LVL_0"));
        Assert.Equal("1", PlayerPrefs.GetString(ConstantDefs.FIELD_LANGUAGE));

        // An unknown key comes back unchanged and leaves a log line.
        Assert.Equal("NO_SUCH_KEY", loc.GetText("NO_SUCH_KEY"));
        Assert.Contains("Key not found :NO_SUCH_KEY", logs);
    }

    [Fact]
    public void LevelsTipsAndSkillsAnswerFromTheirFiles()
    {
        LevelManager levels = LevelManager.instance;
        Assert.Equal("cemetery", levels.getWorldsByMode("KEEP_THE_LOOT").worlds[2].name);
        Assert.Null(levels.getWorldsByMode("NO_MODE"));
        Assert.Equal("Stage_Lab", levels.GetLevelById(3).stage);
        Assert.Equal("54", levels.GetLevelByStage("Stage_Boss").theme);
        Assert.Equal("STAGE_BOSS", levels.GetLevelByStage("Stage_Boss").m_unlockable);
        Assert.Null(levels.GetLevelByStage("Levels/Nowhere"));

        // Every tip once before any repeats.
        var tips = Enumerable.Range(0, 4).Select(i => TipsManager.instance.GetRandomTip().m_text).ToList();
        Assert.Equal(new[] { "TIP_1", "TIP_2", "TIP_3", "TIP_4" }, tips.OrderBy(t => t));
        // A fifth draw must repeat one of the four already shown.
        Assert.Contains(TipsManager.instance.GetRandomTip().m_text, tips);

        SkillsManager skills = Object.FindObjectOfType<SkillsManager>();
        Assert.Equal(10f, skills.getAttributeFromSkill("Damage", 2));
        Assert.Equal(2.5f, skills.getAttributeFromSkill("Rate", 3));
        // A skill with no data here reads as 0.
        Assert.Equal(0f, skills.getAttributeFromSkill("Luck", 3));
    }

    [Fact]
    public void TestKeyLogsItsInterpolationAndConditionsUntilTheStringExpression()
    {
        GameStatusManager.instance.Set("Bioronite", 12);
        GameStatusManager.instance.Set("FieldBioronite", "Bioronite");
        new GameObject("Test").AddComponent<Test>();

        EngineHost.PressKey(KeyCode.T);
        // "'toto'" evaluates to a string, which the bool cast refuses.
        Assert.Throws<System.InvalidCastException>(() => EngineHost.RunFrames(2));
        Assert.Contains("Total bioronite : 12 units or 12", logs);
        // Only the evaluation lines are compared, in logged order, ending at the string
        // comparisons.
        Assert.Equal(new[] { "Evaluating '2>=3':False", "Evaluating '2>=1 && 1>=2':False", "Evaluating '2>=1 || 1>=2':True", "Evaluating ''toto'=='toto'':True", "Evaluating ''toto'=='totu'':False" },
            logs.Where(l => l.StartsWith("Evaluating")));
    }
}
