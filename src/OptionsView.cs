/*
 * Labels the music and sound options as ON or OFF. It polls GameOptions each frame and rewrites a
 * label only when its cached value differs, with a forced rewrite on enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsView : MonoBehaviour {
    public Text music;
    public Text sound;

    public bool internalMusic;
    public bool internalSound;
    public bool internalPlayTutorial;

    void OnEnable()
    {
        UpdateAll(true);
    }

    void Update()
    {
        UpdateAll();
    }

    void UpdateAll(bool force = false)
    {
        UpdateInternalParam("SOUND :", ref internalSound, GameOptions.Instance.sfxEnabled, sound, force);
        UpdateInternalParam("MUSIC :", ref internalMusic, GameOptions.Instance.musicEnabled, music, force);
    }

    void UpdateInternalParam(string precedessor, ref bool internalVal, bool externalVal, Text text, bool force)
    {
        // The force flag covers enables where the cached bool already matches but the text may
        // never have been written.
        if (internalVal != externalVal || force)
        {
            internalVal = externalVal;
            text.text = precedessor + (internalVal ? "ON":"OFF");
        }
    }
}
