/*
 * Swaps between a small and a big plant with a quick squash. The plant scales to 0.7 over 0.1 s,
 * the active plant is swapped, and it scales back to 1 over another 0.1 s. IsOn reads isBigPlant,
 * which changes only at the swap, so for the first 0.1 s it still reports the old state.
 */
using DG.Tweening;
using UnityEngine;

public class SpikedPlantControl : ObstacleEmmiterControl
{

    public GameObject bigPlant;
    public GameObject smallPlant;
    public bool isBigPlant;

    Sequence s;

    protected override void Trigger(bool turnOn)
    {
        if (s != null)
        {
            // Kills a running swap, so its callback can't switch the plants back after this
            // toggle.
            s.Kill();
        }

        if (turnOn)
        {
            TurnToBigPlant();
        }
        else
        {
            TurnToSmallPlant();
        }
    }

    protected override bool IsOn()
    {
        return isBigPlant;
    }

    void TurnToBigPlant()
    {
        // Shows the starting plant before animating, so a swap killed halfway doesn't leave the
        // wrong plant visible.
        bigPlant.SetActive(false);
        smallPlant.SetActive(true);

        s = DOTween.Sequence();
        s.Append(transform.DOScale(0.7f, 0.1f).SetEase(Ease.Linear).OnComplete(() =>
        {
            bigPlant.SetActive(true);
            smallPlant.SetActive(false);
            // The big plant is active at this point, so this stores true.
            isBigPlant = bigPlant.activeSelf;
        }));
        s.Append(transform.DOScale(1f, 0.1f).SetEase(Ease.Linear));
    }


    void TurnToSmallPlant()
    {
        bigPlant.SetActive(true);
        smallPlant.SetActive(false);

        s = DOTween.Sequence();
        s.Append(transform.DOScale(0.7f, 0.1f).SetEase(Ease.Linear).OnComplete(() =>
        {
            bigPlant.SetActive(false);
            smallPlant.SetActive(true);
            // The big plant is inactive at this point, so this stores false.
            isBigPlant = bigPlant.activeSelf;
        }));
        s.Append(transform.DOScale(1f, 0.1f).SetEase(Ease.Linear));
    }
}
