/*
 * Each frame, scales a fader's X to zero while a movie controls the hero and back to standardScale
 * otherwise. fading blocks new tweens until the current one completes, and faded records the last
 * finished state, so a tween starts only when the state changes.
 */
using UnityEngine;
using DG.Tweening;

public class HeroSliderFaderSet : MonoBehaviour
{

    public RectTransform fader;

    public float standardScale;

    public bool faded = false;

    public bool fading = false;
    
    private void Update()
    {
        if(fading)
            return;
        var movie = SingletonBehaviour<HeroMovieControl>.Instance.controlledByMovie;
        if(faded == movie)
            return;

        if(movie)
            FadeOut();
        else
            FadeIn();
    }

    private void FadeIn()
    {
        fader.DOKill();
        fading = true;
        // SetSpeedBased turns 8 into a rate in scale units per second instead of a duration.
        fader.DOScaleX(standardScale,8f).SetEase(Ease.Linear).SetSpeedBased().OnComplete(()=>
        {
            faded = false;
            fading = false;
        });
    }

    private void FadeOut()
    {
        fader.DOKill();
        fading = true;
        fader.DOScaleX(0, 8f).SetEase(Ease.Linear).SetSpeedBased().OnComplete(() =>
        {
            faded = true;
            fading = false;
        });
    }

}
