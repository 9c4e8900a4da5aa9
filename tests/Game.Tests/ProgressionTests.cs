/*
 * Checks progression. UpdateVariable adds to a named counter, which unlocks achievements and
 * unlockables once their targets are reached. EndSession writes the counters and unlocks to
 * PlayerPrefs and Steam stats and returns the progress to show. Restart reboots on the same data
 * folder, so anything saved is read back. Further tests cover the cloud copies of options, stats
 * and custom games, and the Shift+F2 and Shift+F1 keys.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressionTests : TestHost
{
    public ProgressionTests()
    {
        Scenes.Boot();
        EngineHost.RunFrames(1);
    }

    static Achievement Achievement(string a_title) => ProgressionManager.instance.m_achievements[a_title];
    static bool SteamHas(string a_title) { Steamworks.SteamUserStats.GetAchievement(a_title, out bool achieved); return achieved; }

    /// <summary>
    /// The engine is reset and then pointed back at the same data folder before Boot, so the new
    /// session loads what the previous one saved.
    /// </summary>
    void Restart()
    {
        EngineHost.Reset();
        EngineHost.DataFolder = dataFolder;
        Scenes.Boot();
        EngineHost.RunFrames(1);
    }

    [Fact]
    public void CountsUnlockAtTheTargetSaveSurviveARestartAndStopInDemo()
    {
        // A single win reaches FIRST_WIN's target but only counts 1 toward TEN_WINS, and one
        // completed arcade unlocks both boss entries.
        ProgressionManager.instance.UpdateVariable("SHOOTOUT_TotalGamesWon", 1);
        ProgressionManager.instance.UpdateVariable("TotalArcadeComplete", 1);
        Assert.False(Achievement("FIRST_WIN").Locked);
        Assert.True(Achievement("TEN_WINS").Locked);
        Assert.Equal(1, Achievement("TEN_WINS").m_currentProgress);
        Assert.False(ProgressionManager.instance.m_unlockables["CHAR_BOSS"].Locked);
        Assert.False(ProgressionManager.instance.m_unlockables["STAGE_BOSS"].Locked);

        // Only ARCADE and FIRST_WIN come back unlocked, and they lead the list; the save to
        // PlayerPrefs and Steam happens here.
        List<AchievementProgress> shown = ProgressionManager.instance.EndSession();
        Assert.Equal(new[] { "ARCADE", "FIRST_WIN" }, shown.Where(p => !p.m_achievement.Locked).Select(p => p.m_achievement.m_title).OrderBy(t => t));
        Assert.All(shown.Take(2), p => Assert.False(p.m_achievement.Locked));
        Assert.Equal(1, PlayerPrefs.GetInt("FIRST_WIN"));
        Assert.Equal(1, PlayerPrefs.GetInt("SHOOTOUT_TotalGamesWon"));
        Assert.Equal(1, PlayerPrefs.GetInt("STAGE_BOSS"));
        Assert.True(SteamHas("FIRST_WIN") && SteamHas("ARCADE"));
        Assert.False(SteamHas("TEN_WINS"));

        Restart();
        Assert.False(Achievement("FIRST_WIN").Locked);
        Assert.True(Achievement("TEN_WINS").Locked);
        Assert.Equal(1, Achievement("TEN_WINS").m_currentProgress);
        Assert.False(ProgressionManager.instance.m_unlockables["CHAR_BOSS"].Locked);

        // In demo mode counters no longer move: adding 9 leaves TEN_WINS at 1 and locked.
        PermanentGameProperties.instance.m_demo = true;
        ProgressionManager.instance.UpdateVariable("SHOOTOUT_TotalGamesWon", 9);
        Assert.Equal(1, Achievement("TEN_WINS").m_currentProgress);
        Assert.True(Achievement("TEN_WINS").Locked);
    }

    [Fact]
    public void CloudFilesRoundTripAndAnOlderCopyOrAWrongLineCountIsRefused()
    {
        PermanentGameProperties.instance.SetValue(ConstantDefs.FIELD_LANGUAGE, "1", true);
        PermanentGameProperties.instance.SaveOptionsToCloud();
        ProgressionManager.instance.UpdateVariable("TotalDoubleJumps", 7);
        ProgressionManager.instance.EndSession();
        SteamHandler.SaveToCloud(ConstantDefs.CUSTOMGAMES_CLOUD_FILENAME, "CUSTOM0_rounds,3|CUSTOM0_mine,0");

        // The local copy is lost; the cloud copy comes back on the next start.
        PlayerPrefs.DeleteKey(ConstantDefs.FIELD_LANGUAGE);
        PlayerPrefs.DeleteKey("TotalDoubleJumps");
        PlayerPrefs.Save();
        Restart();
        Assert.Equal("1", PermanentGameProperties.instance.GetValue(ConstantDefs.FIELD_LANGUAGE));
        Assert.Equal("fr", LocalizationManager.instance.GetCurrentLanguage().m_code);
        Assert.Equal(7, Achievement("DOUBLE_JUMPS").m_currentProgress);
        var customs = new List<string>();
        // The 1024 is the read size and 2 the expected line count; the file's two '|'-separated
        // entries come back as two lines.
        SteamHandler.ReadFromCloud(ConstantDefs.CUSTOMGAMES_CLOUD_FILENAME, 1024, 2, customs);
        Assert.Equal(new[] { "CUSTOM0_rounds,3", "CUSTOM0_mine,0" }, customs);

        var refused = new List<string> { "kept" };
        // Asking for 3 lines from a 2-line file is refused and leaves the list untouched.
        SteamHandler.ReadFromCloud(ConstantDefs.CUSTOMGAMES_CLOUD_FILENAME, 1024, 3, refused);
        // Stamping the local copy a minute ahead makes the cloud copy the older one, so this read
        // is refused too.
        PlayerPrefs.SetString(ConstantDefs.CUSTOMGAMES_CLOUD_FILENAME + SteamHandler.CLOUD_DATETIME_FIELD, System.DateTime.Now.AddMinutes(1).ToString(SteamHandler.CLOUD_DATETIME_FORMAT));
        SteamHandler.ReadFromCloud(ConstantDefs.CUSTOMGAMES_CLOUD_FILENAME, 1024, 2, refused);
        Assert.Equal(new[] { "kept" }, refused);
    }

    [Fact]
    public void ShiftF2UnlocksEverythingAndShiftF1WipesWhenCheatsAreAllowed()
    {
        // Without m_CheatsAllowed, Shift+F2 leaves every achievement locked.
        EngineHost.SetActiveScene("Splash");
        EngineHost.SetKey(KeyCode.LeftShift, true);
        EngineHost.PressKey(KeyCode.F2);
        EngineHost.RunFrames(2);
        Assert.All(ProgressionManager.instance.m_achievements.Values, a => Assert.True(a.Locked));

        PermanentGameProperties.instance.m_CheatsAllowed = true;
        EngineHost.PressKey(KeyCode.F2);
        EngineHost.RunFrames(2);
        Assert.All(ProgressionManager.instance.m_achievements.Values, a => Assert.False(a.Locked));
        Assert.All(ProgressionManager.instance.m_unlockables.Values, u => Assert.False(u.Locked));
        Assert.Equal(1, PlayerPrefs.GetInt("TEN_WINS"));
        Assert.True(SteamHas("DOUBLE_KILLS"));
        // Unlocking everything does not reload the scene, while the wipe with F1 reloads Splash
        // once more.
        Assert.Equal(new[] { "Splash" }, loaded);

        EngineHost.PressKey(KeyCode.F1);
        EngineHost.RunFrames(2);
        Assert.False(PlayerPrefs.HasKey("TEN_WINS"));
        Assert.Equal(new[] { "Splash", "Splash" }, loaded);
    }
}
