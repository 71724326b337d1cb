/*
 * Plant emitter that plays a squash-and-stretch pulse on its flower when turned on. Its fumes and
 * sound start after a tenth of flameTime. Turning it off snaps the flower back to rest scale and
 * stops the fumes after the same delay. IsOn follows the particle system, so it changes only when
 * the delayed call runs.
 */
using DG.Tweening;
using UnityEngine;

public class PlantControl : ObstacleEmmiterControl
{
    public Transform plantFlower;
    public ParticleSystem fumesParticle;
    Sequence myTween;
    public SoundClip sound;

    protected override void Trigger(bool turnOn)
    {
        // Cancels a pending start or stop from the previous toggle, so it can't fire after the
        // opposite toggle.
        CancelInvoke();

        if (turnOn)
        {
            Invoke("StartFumes", 0.1f * flameTime);
            StartPlantAnim();
        }
        else
        {
            Invoke("StopFumes", 0.1f * flameTime);
            StopPlantAnim();
        }
    }

    protected override bool IsOn()
    {
        // Reports on while the fumes are playing.
        return fumesParticle.isPlaying;
    }

    void StartPlantAnim()
    {
        if (myTween != null)
            myTween.Kill();

        myTween = DOTween.Sequence();
        // Example with flameTime 2: from 0 to 0.2 s the flower squashes to x 1.4, y 0.6. It
        // stretches to 0.75 and 1.25 by 1.4 s, then settles to rest scale by 2 s.
        myTween.Append(plantFlower.DOScaleX(1.4f, 0.1f * flameTime).SetEase(Ease.OutQuad));
        myTween.Insert(0, plantFlower.DOScaleY(0.6f, 0.1f * flameTime).SetEase(Ease.OutQuad));

        myTween.Insert(0.1f * flameTime, plantFlower.DOScaleX(0.75f, 0.6f * flameTime).SetEase(Ease.OutQuad));
        myTween.Insert(0.1f * flameTime, plantFlower.DOScaleY(1.25f, 0.6f * flameTime).SetEase(Ease.OutQuad));

        myTween.Insert(0.7f * flameTime, plantFlower.DOScale(PlantOriginalScale(), 0.3f * flameTime).SetEase(Ease.OutQuad));
    }

    void StopPlantAnim()
    {
        if (myTween != null)
            myTween.Kill();

        plantFlower.transform.localScale = PlantOriginalScale();
    }

    void StartFumes()
    {
        SingletonBehaviour<Sounds>.Instance.Play(sound, transform.position, true);
        fumesParticle.Play();
    }

    void StopFumes()
    {
        fumesParticle.Stop();
    }

    Vector3 PlantOriginalScale()
    {
        // Rest scale (1.2, 0.8, 1) is both where the pulse ends and what a stop resets to.
        return (Vector3.right * 1.2f) + (Vector3.up * 0.8f) + (Vector3.forward);
    }
}
