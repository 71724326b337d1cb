/*
 * Holds the music and sound toggles. It loads them from PlayerPrefs in Awake, pushes them to the
 * audio mixer, and saves them whenever one changes. SupressSounds mutes both mixer groups without
 * touching the stored flags, and passing false restores them.
 */
using UnityEngine;
using UnityEngine.Audio;

public class GameOptions : SingletonBehaviour<GameOptions>
{
    public bool sfxEnabled;
    public bool musicEnabled;


    public AudioMixer mixer;

    public void SetMusic(bool on)
    {
        musicEnabled = on;
        Apply();
        SaveOptions();
    }

    public void SetSound(bool on)
    {
        sfxEnabled = on;
        Apply();
        SaveOptions();
    }

    public void SupressSounds(bool doSupress)
    {
        if (doSupress)
            ApplySupress();
        else
            Apply();
    }

    protected override void Awake()
    {
        base.Awake();
        LoadOptions();
    }

    protected void Start()
    {
        Apply();
    }

    void LoadOptions()
    {
        // A missing key defaults to 1, so both channels start enabled on the first run.
        musicEnabled = PlayerPrefs.GetInt("TEST_MUSIC_ENABLED", 1) == 1;
        sfxEnabled = PlayerPrefs.GetInt("TEST_SFX_ENABLED", 1) == 1;
    }

    void SaveOptions()
    {
        PlayerPrefs.SetInt("TEST_MUSIC_ENABLED", musicEnabled ? 1 : 0);
        PlayerPrefs.SetInt("TEST_SFX_ENABLED", sfxEnabled ? 1 : 0);
    }

    void Apply()
    {
        // 0 dB is the group's normal level, and -80 dB is the mixer's lowest attenuation, which
        // mutes it.
        mixer.SetFloat("Music", musicEnabled ? 0.0f : -80);
        mixer.SetFloat("SFX", sfxEnabled ? 0.0f : -80);
    }

    void ApplySupress()
    {
        mixer.SetFloat("Music", -80);
        mixer.SetFloat("SFX", -80);
    }
}
