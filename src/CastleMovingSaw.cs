/*
 * Moves a saw endlessly between two points at a fixed rate with a random starting direction; each
 * finished leg starts the reverse leg.
 */
using UnityEngine;
using DG.Tweening;

public class CastleMovingSaw : MonoBehaviour
{
    public Transform saw, start, end;
    public float speed;

    void OnEnable()
    {
        saw.DOKill();

        float roll = Pseudorandom.Instance.Value();
        if (roll > 0.5f)
        {
            Animate(start, end);
        }
        else
        {
            Animate(end, start);
        }
    }

    void OnDisable()
    {
        if (ApplicationIsQuitting.isQuit) return;
        saw.DOKill();
    }

    void Animate(Transform from, Transform to)
    {
        saw.DOKill();
        saw.localPosition = from.localPosition;
        // SetSpeedBased turns the duration argument into a speed, so GetSpeed is in units per
        // second.
        saw.DOLocalMove(to.localPosition, GetSpeed()).SetEase(Ease.OutSine).SetSpeedBased().OnComplete(() => Animate(to, from));
    }

    float GetSpeed()
    {
        // Adds 0.125 per level, e.g. level 4 adds 0.5.
        float globalBonus = 0.125f * Levels.Instance.currentLevel;
        return speed + globalBonus;
    }

}
