/*
 * Shows or hides all warning parts together with a spoken word and a sound played through the UI
 * sound player. The showing flag makes repeated Show or Hide calls do nothing. The stored sound
 * makers make each sound start once and stop once. The warning starts hidden on enable and hides
 * itself once the fail state is finished.
 */
using UnityEngine;

public class HurryUpperWarning : MonoBehaviour
{

    public bool showing = false;
    
    public HurryUpperWarningPart[] warnings;

    public SoundClip dangerWord;

    public SoundClip dangerSound;

    public SoundMaker dangerWordObject;

    public SoundMaker dangerSoundObject;

    public void Show()
    {
        if(showing)
            return;
        showing = true;
        foreach (var warning in warnings)
        {
            warning.Show();
        }
        PlayWarning();
    }

    public void Hide()
    {
        if(!showing)
            return;
        showing = false;
        foreach (var warning in warnings)
        {
            warning.Hide();
        }
        StopWarning();
    }

    /// <summary>
    /// Unlike Hide, this skips the parts' shrink animations and ignores showing, so it also works
    /// as a reset.
    /// </summary>
    public void HideInstant()
    {
        showing = false;
        foreach (var warning in warnings)
        {
            warning.gameObject.SetActive(false);
        }
        StopWarning();
    }

    void OnEnable()
    {
        HideInstant();
    }

    void Update()
    {
        if(showing && SingletonBehaviour<Fail>.Instance.isFinished)
            Hide();
    }

    private void PlayWarning()
    {
        // A stored sound maker means the sounds are already playing.
        if(dangerWordObject != null)
            return;

        dangerWordObject = SingletonBehaviour<Sounds>.Instance.PlayUI(dangerWord);
        dangerSoundObject = SingletonBehaviour<Sounds>.Instance.PlayUI(dangerSound);
    }

    private void StopWarning()
    {
        if(dangerWordObject == null)
            return;

        dangerWordObject.Deactivate();
        dangerSoundObject.Deactivate();

        dangerWordObject = null;
        dangerSoundObject = null;
    }

}
