/*
 * Provides one persistent audio controller that plays, stops, fades and re-pitches the AudioSource
 * components on its own object by index, and maps mixer volume settings onto saved discrete
 * levels. Awake sets up the single instance. Start then records each source's starting volume and
 * pitch and the mixer's starting BGM and SFX values. Those recorded values are the baselines for
 * fading in, resetting pitch and applying levels. Discrete mixer levels are indices into
 * ATTENUATION_LEVELS, stored in PlayerPrefs under the mixer parameter name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Audio;

public class SoundManager : MonoBehaviour {

    /// <summary>
    /// Groups int constants that repeat ConstantDefs values under shorter names.
    /// </summary>
    public static class SOUND
    {
        public const int ACCEPT = ConstantDefs.SOUND_MENUSELECT;
        public const int ERROR_ACTION = ConstantDefs.SOUND_CANCEL2;
    }

    public static class SoundName
    {
        public const int Lightning1 = ConstantDefs.SOUND_THUNDER1;
        public const int Lightning2 = ConstantDefs.SOUND_THUNDER2;
        public const int LootLaunch = ConstantDefs.SOUND_THROW;
    }

    //Array melody players

    private AudioSource[] audioSources;
    private float[] initial_volumes;
    private float[] initial_pitches;

    public AudioMixer m_mixer;
    private Dictionary<string, float> m_InitialVolumeMixer;
    /// <summary>
    /// Nine offsets in dB, added to the mixer's starting value, from quietest at index 0 to
    /// unchanged at index 8.
    /// </summary>
    private float[] ATTENUATION_LEVELS = new float[] { -50.0f, -16.0f, -13.0f, -10.0f, -7.5f, -5.0f, -2.0f, -1.0f, 0.0f };

    //Singleton
    public static SoundManager instance{ get; private set; }

    void Awake ()
    {
        //Singleton
        
        if (instance != null && instance != this)
        {
            Destroy (gameObject);
            return;
        }
        else {
            instance = this;
        }

        DontDestroyOnLoad(gameObject);
    }

    void Start ()
    {
        // The mixer baselines must be stored before GetVolume is called below, because GetVolume
        // looks them up by key.
        m_InitialVolumeMixer = new Dictionary<string, float>();
        audioSources = GetComponents<AudioSource>();

        initial_volumes = new float[audioSources.Length];
        initial_pitches = new float[audioSources.Length];

        float initial_mixer_volume = 0;

        m_mixer.GetFloat("BGMVolume", out initial_mixer_volume);
        m_InitialVolumeMixer.Add("BGMVolume", initial_mixer_volume);

        m_mixer.GetFloat("SFXVolume", out initial_mixer_volume);
        m_InitialVolumeMixer.Add("SFXVolume", initial_mixer_volume);

        //Guardar volumenes
        for(int i=0;i<audioSources.Length;i++)
        {
            initial_volumes[i] = audioSources[i].volume;
            initial_pitches[i] = audioSources[i].pitch;
        }

        // With nothing saved yet, GetVolume returns 0 right after the baselines are taken, so
        // IndexOf finds level 8 and the mixer stays at its starting value. A saved level replaces
        // that default.
        SetVolumeDiscrete("BGMVolume", GetVolumeDiscrete("BGMVolume"));
        SetVolumeDiscrete("SFXVolume", GetVolumeDiscrete("SFXVolume"));
    }

    public void play(int num) //Reproducir sonido 
    {
        // Indices outside the source array are ignored, and stopping first makes a sound that is
        // already playing restart from the beginning.
        if (num >= 0 && num < audioSources.Length)
        {
            if (audioSources[num].isPlaying)
            {
                audioSources[num].Stop();
            }
            audioSources[num].Play();
        }
        
    }

	public void playRandomPitch(int num, float a_percentMin, float a_percentMax)
	{
		if (num >= 0 && num < audioSources.Length)
		{
			if(audioSources[num].isPlaying)
            {
                // A source that is still playing is left untouched, so its pitch is not changed
                // mid-sound.
                return;
            }
            else
            {
                // The pitch is set around the stored starting pitch. For a start of 1.0, min 0.1
                // and max 0.2, it falls in 0.9 to 1.2. It stays set until ResetPitch or the next
                // call.
                audioSources[num].pitch = initial_pitches[num] + (Random.Range(-a_percentMin*initial_pitches[num], a_percentMax*initial_pitches[num]));
                audioSources[num].Play();

            }
		}
	}

    public void playIfStopped(int num) //Reproducir sonido 
    {
        if (num >= 0 && num < audioSources.Length)
        {
            if (!audioSources[num].isPlaying)
            {
                audioSources[num].Play();
            }
        }

    }

    public void stop(int num) //Parar sonido
    {
        if (num >= 0 && num < audioSources.Length)
        {
            audioSources[num].Stop();
        }
    }


    public void stopAll() //Parar todos los sonidos
    {
        for (int i = 0; i < audioSources.Length; i++)
        {
            this.stop(i);
        }
    }

    public void stopAllExcept(int a_exception)
    {
        for (int i = 0; i < audioSources.Length; i++)
        {
            if (i != a_exception)
            {
                this.stop(i);
            }
        }
    }

    //Alterar los valores de volumen

    public void setInitialVolume()
    {
        for (int i = 0; i < audioSources.Length; i++)
        {
            setVolume(i, initial_volumes[i]);
        }
    }

    public void setInitialVolume(int num)
    {
        setVolume(num, initial_volumes[num]);
    }

    public void setVolume(float volume) //Asignar el volumen a todos los sonidos
    {
        for (int i = 0; i < audioSources.Length; i++)
        {
            setVolume(i, volume);
        }
    }

    /// <summary>
    /// Unlike play and stop, this has no range check, so num must be a valid source index.
    /// </summary>
    public void setVolume(int num, float volume)
    {
        audioSources[num].volume = volume;
    }

    //Fading 

    public void fade(int num, float time, bool fadeIn = false)
    {
        StartCoroutine(fadeRoutine(num, time, fadeIn));
    }

    public void fadeAll(float time, bool fadeIn = false, int[] exceptions=null)
    {
        StartCoroutine(fadeAllRoutine(time, fadeIn, exceptions));
    }

    IEnumerator fadeRoutine(int num, float time, bool fadeIn )
    {
        float init = audioSources[num].volume;
        // Fading in returns the source to the volume recorded in Start, while fading out goes to
        // silence.
        float final = (fadeIn) ? initial_volumes[num] : 0;
        float startTime = Time.realtimeSinceStartup;

        // Timing uses real time, so the fade is unaffected by Time.timeScale. A time of zero skips
        // the loop and sets the final volume at once.
        while (Time.realtimeSinceStartup - startTime < time)
        {
            // The volume is interpolated linearly. From 1.0 to 0 over 2 seconds, it is 0.75 after
            // 0.5 seconds.
            audioSources[num].volume = init + (final - init) * (Time.realtimeSinceStartup - startTime) / time;
            yield return new WaitForEndOfFrame();
        }

        audioSources[num].volume = final;

    }

    IEnumerator fadeAllRoutine(float time, bool fadeIn, int[] exceptions)
    {
        // Start and end volumes are captured for every source, even excepted ones, so indices line
        // up with audioSources.
        float[] init = new float[audioSources.Length];
        float[] final = new float[audioSources.Length];

        for(int i=0;i<audioSources.Length;i++)
        {
            init[i] = audioSources[i].volume;
            final[i] = (fadeIn) ? initial_volumes[i] : 0;
        }

        float startTime = Time.realtimeSinceStartup;

        while (Time.realtimeSinceStartup - startTime < time)
        {
            for (int i=0;i<audioSources.Length;i++)
            {
                // Excepted indices are skipped both during the fade and in the final snap, so
                // their volume is never changed here.
                if(exceptions==null || System.Array.IndexOf(exceptions, i) == -1)
                {
                    audioSources[i].volume = init[i] + (final[i] - init[i]) * (Time.realtimeSinceStartup - startTime) / time;
                }   
            }
            yield return new WaitForEndOfFrame();
        }

        for (int i = 0; i < audioSources.Length; i++)
        {
            if (exceptions == null || System.Array.IndexOf(exceptions, i) == -1)
            {
                audioSources[i].volume = final[i];
            }
        }
    }

    public float GetVolume(string a_variable)
    {
        float volume = 0;
        m_mixer.GetFloat(a_variable, out volume);

        // The result is relative to the mixer value recorded in Start, so an unchanged mixer gives
        // 0.
        return volume - m_InitialVolumeMixer[a_variable];
    }

    public int GetVolumeDiscrete(string a_variable)
    {
        return PlayerPrefs.GetInt(a_variable,System.Array.IndexOf(ATTENUATION_LEVELS, GetVolume(a_variable)));
    }

    public void SetVolume(string a_variable, float a_value)
    {
        m_mixer.SetFloat(a_variable, a_value);
    }

    public void SetVolumeDiscrete(string a_variable, int a_value)
    {
        // The level is applied as an offset from the starting mixer value. For example, level 0
        // gives start minus 50 dB. The index is then saved so the next Start restores it.
        SetVolume(a_variable, m_InitialVolumeMixer[a_variable] + ATTENUATION_LEVELS[a_value]);
        PlayerPrefs.SetInt(a_variable, a_value);
        PlayerPrefs.Save();
    }

    public void SetPitch(int sound, float pitch)
    {
        audioSources[sound].pitch = pitch;
    }

    public void ResetPitch(int sound)
    {
        audioSources[sound].pitch = initial_pitches[sound];
    }
}
