/*
 * Drives the Loading scene with a keyboard menu device and LevelPresenter as its level. A
 * localized tip holds the load until Jump or Shoot is pressed, Shoot stores tips as off in
 * PlayerPrefs, and with tips off the level loads with no key pressed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LoadingTests : TestHost
{
    public LoadingTests()
    {
        Scenes.Boot();
        PermanentGameProperties.instance.InitializeMenuDevice(new InControl.InputDevice("Keyboard", InControl.InputDeviceClass.Keyboard));
        // A level scene that needs no match set up.
        PermanentGameProperties.instance.SetValue("levelScene", "LevelPresenter");
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so a hidden object counts as absent.
    /// </summary>
    static bool Active(string a_name) => GameObject.Find(a_name) != null;

    [Fact]
    public void ATipShowsUntilJumpContinuesToTheLevelAndShootContinuesAndTurnsTheTipsOff()
    {
        EngineHost.SetRandomSeed(1);
        EngineHost.LoadSceneNow("Loading");
        EngineHost.RunFrames(2);
        string capture = GameObject.Find("Tip/Capture").GetComponent<tk2dSprite>().CurrentSpriteName;
        // The capture sprite tip_capture_X gives the key TIP_X, and the shown text must be its
        // localized text.
        string tip = "TIP_" + capture.Substring("tip_capture_".Length);
        Assert.Equal(LocalizationManager.instance.GetText(tip), GameObject.Find("Tip/Text").GetComponent<tk2dTextMesh>().text);
        Assert.False(Active("LoadingTm"));
        Assert.True(Active("NextTm"));
        EngineHost.RunSeconds(3f);
        // After three seconds only Loading has loaded, because the tip waits for a key.
        Assert.Equal(new[] { "Loading" }, loaded);

        EngineHost.PressKey(KeyCode.Space);
        Assert.True(EngineHost.RunUntil(() => loaded.Contains("LevelPresenter"), 1f));
        // With a default of 1, an unset preference passes as well, so Jump leaves tips on.
        Assert.Equal("1", PlayerPrefs.GetString(ConstantDefs.FIELD_TIPS, "1"));

        // The next tip is another one; Shoot turns them off for good.
        EngineHost.LoadSceneNow("Loading");
        EngineHost.RunFrames(2);
        Assert.NotEqual(capture, GameObject.Find("Tip/Capture").GetComponent<tk2dSprite>().CurrentSpriteName);
        EngineHost.PressKey(KeyCode.A);
        Assert.True(EngineHost.RunUntil(() => loaded.Count(n => n == "LevelPresenter") == 2, 1f));
        // There is no default here, so Shoot must have stored 0.
        Assert.Equal("0", PlayerPrefs.GetString(ConstantDefs.FIELD_TIPS));

        EngineHost.LoadSceneNow("Loading");
        EngineHost.RunFrames(2);
        Assert.False(Active("Tip"));
        Assert.True(EngineHost.RunUntil(() => loaded.Count(n => n == "LevelPresenter") == 3, 1f));
    }
}
