// The host's part of the scenes: the objects that each scene's scripts look up by name, tag or type,
// as the editor's scene files would hold them. No game logic lives here.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;

public static class Scenes
{
    /// <summary>The persistent services of the boot scene; each keeps itself across loads.</summary>
    public static void Boot()
    {
        new GameObject("_PermanentGameProperties").AddComponent<PermanentGameProperties>();

        // One AudioSource per sound id of ConstantDefs, and the mixer the volume options drive.
        var sound = new GameObject("SoundManager");
        int ids = typeof(ConstantDefs).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(f => f.Name.StartsWith("SOUND_") && f.FieldType == typeof(int) && f.IsLiteral)
            .Max(f => (int)f.GetRawConstantValue()) + 1;
        for (int i = 0; i < ids; i++) sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>().m_mixer = new AudioMixer();

        new GameObject("CustomInputManager").AddComponent<CustomInputManager>();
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
