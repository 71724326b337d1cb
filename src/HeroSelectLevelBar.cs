/*
 * Fills a level bar and badge for one hero. Locked heroes get the not-available sprites with a
 * full bar and no max-level markers, while unlocked heroes get per-level sprites and a fill ratio
 * taken from their progress.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroSelectLevelBar : MonoBehaviour
{

    [Header("Links")]
    public Image bar;

    public Image badge;
    public GameObject lvlMaxBar;

    public GameObject lvlMaxBadge;


    [Header("Data")]
    public List<Sprite> bars;

    public List<Sprite> badges;

    public Sprite barNa;
    public Sprite badgeNa;



    public void UpdateWith(HeroData data)
    {
        if (data.IsLocked())
        {
            UpdateLocked();
        }
        else
        {
            UpdateUnlocked(data);
        }
    }

    void UpdateLocked()
    {
        lvlMaxBar.SetActive(false);
        bar.sprite = barNa;
        bar.fillAmount = 1;

        badge.sprite = badgeNa;
        lvlMaxBadge.SetActive(false);
    }

    void UpdateUnlocked(HeroData withData)
    {
        var level = withData.GetHeroLevel();
        var progress = withData.GetHeroProgress();


        lvlMaxBar.SetActive(HeroData.maxLevel == level);
        lvlMaxBadge.SetActive(HeroData.maxLevel == level);


        // Level is 1-based, so level 1 reads element 0. Fill is progress over maxProgress; for
        // example, progress 3 with a maxProgress of 5 gives 0.6.
        bar.sprite = bars[level - 1];
        badge.sprite = badges[level - 1];
        bar.fillAmount = (float) progress/(float) HeroData.maxProgress;


    }

}
