/*
 * Drives the Splash and Disclaimer scenes frame by frame and checks, through the alpha of the
 * FadePixelScreen sprite, when each screen is black, clear or fading and when MainTitle loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SplashTests : TestHost
{
    static float Overlay() => GameObject.Find("FadePixelScreen").GetComponent<tk2dSprite>().color.a;

    [Fact]
    public void SplashHoldsBlackFadesInAndOutThenLoadsMainTitle()
    {
        Scenes.Boot();
        EngineHost.LoadSceneNow("Splash");

        // At 1.9 s the overlay is still fully opaque, and 0.8 s later it is clear. After another
        // 2.5 s (5.2 s in), Splash is still the active scene.
        EngineHost.RunSeconds(1.9f);
        Assert.Equal(1f, Overlay());
        EngineHost.RunSeconds(0.8f);
        Assert.Equal(0f, Overlay());
        EngineHost.RunSeconds(2.5f);
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);

        Assert.True(EngineHost.RunUntil(() => loaded.Contains("MainTitle"), 1f));
        Assert.Equal(new[] { "Splash", "MainTitle" }, loaded);
    }

    [Fact]
    public void DisclaimerStaysUntilAKeyThenLoadsMainTitleOnceTheFadeEnds()
    {
        Scenes.Boot();
        EngineHost.LoadSceneNow("Disclaimer");
        EngineHost.RunSeconds(10f);
        Assert.Equal("Disclaimer", SceneManager.GetActiveScene().name);
        Assert.Equal(0f, Overlay());

        EngineHost.PressKey(KeyCode.Space);
        EngineHost.RunSeconds(0.3f);
        Assert.Equal("Disclaimer", SceneManager.GetActiveScene().name);
        // Just after the key, the fade is partway: alpha lies strictly inside 0.1 to 0.9.
        Assert.InRange(Overlay(), 0.1f, 0.9f);

        Assert.True(EngineHost.RunUntil(() => loaded.Contains("MainTitle"), 1f));
    }
}
