/*
 * Shows the current hero's level badge and progress bar and animates gains. PrepareView picks
 * sprites by level and sets the fill from stored progress. ProgressLevel stores start and end
 * values. One second later it tweens the bar and punches the badges if the level rose, and after
 * one more second it refreshes the sprites to the new level. SetBlank swaps in placeholder sprites
 * when both are assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HeroLevelView : MonoBehaviour
{

    public bool standalone = false;

    public Sprite[] barSprites;

    public Sprite[] levelBadgeSprites;

    public Image maxLevelBadge, levelBadge;

    public HeroFace heroFace;

    public Image bar;

    public Image maxBar;

    public Sprite blankBar, blankBadge;

    /// <summary>
    /// Values saved by ProgressLevel for ProgressLevelInvoked, because Invoke cannot pass
    /// arguments.
    /// </summary>
    private int _startLevel, _endLevel, _startProgress, _endProgress;

    public void PrepareView()
    {
        UpdateView();
        
        // At max level the bar is shown full instead of as a progress fraction.
        if(SingletonBehaviour<Heroes>.Instance.current.GetHeroLevel() == HeroData.maxLevel)
        {
            bar.fillAmount = 1f;
            return;
        }
        bar.fillAmount = (float)SingletonBehaviour<Heroes>.Instance.current.GetHeroProgress() / (float)HeroData.maxProgress;
    }

    public void ProgressLevel(int startLevel, int endLevel, int startProgress, int endProgress)
    {
        this._startLevel = startLevel;
        this._endLevel = endLevel;
        this._startProgress = startProgress;
        this._endProgress = endProgress;
        Invoke("ProgressLevelInvoked",1);
    }

    public void SetBlank()
    {
        if(blankBar == null || blankBadge == null)
            return;

        maxLevelBadge.gameObject.SetActive(false);
        maxBar.gameObject.SetActive(false);
        levelBadge.sprite = blankBadge;
        bar.sprite = blankBar;
        bar.fillAmount = 1f;
    }

    void OnEnable()
    {
        if(standalone) PrepareView();
    }

    private void UpdateView()
    {
        // Sprite arrays are indexed by level minus one, so level 1 uses element 0 and each array
        // needs at least maxLevel entries.
        levelBadge.sprite = levelBadgeSprites[SingletonBehaviour<Heroes>.Instance.current.GetHeroLevel()-1];
        bar.sprite = barSprites[SingletonBehaviour<Heroes>.Instance.current.GetHeroLevel()-1];

        maxLevelBadge.gameObject.SetActive(SingletonBehaviour<Heroes>.Instance.current.GetHeroLevel() == HeroData.maxLevel);
        maxBar.gameObject.SetActive(SingletonBehaviour<Heroes>.Instance.current.GetHeroLevel() == HeroData.maxLevel);

        if(heroFace != null) heroFace.UpdateFace();
    }
    
    private void AnimateBar(int startValue, int endValue)
    {
        // Fill assumes three progress steps per level: a start of 2 gives 2/3, about 0.67, which
        // is then tweened to the end value over one second.
        bar.fillAmount = (float)startValue/3f;
        
        bar.DOFillAmount((float)endValue/3f, 1f);

    }

    private void AnimateLevelUp(int startLevel, int endLevel)
    {
        // Punches only when the level actually rose; the one-second delay makes the punch start as
        // the bar tween ends.
        if(startLevel >= endLevel)
            return;
        
        if(heroFace != null)
            heroFace.transform.DOPunchScale(Vector3.one*1.3f, 0.25f, 1, 1f).SetDelay(1f);

        levelBadge.transform.DOPunchScale(Vector3.one*1.3f, 0.25f, 1, 1f).SetDelay(1f);
        if(endLevel == HeroData.maxLevel)
            maxLevelBadge.transform.DOPunchScale(Vector3.one * 1.3f, 0.25f, 1, 1f).SetDelay(1f);
    }

    private void ProgressLevelInvoked()
    {
        AnimateBar(_startProgress, _endProgress);
        AnimateLevelUp(_startLevel, _endLevel);
        // Sprites switch to the new level only after the bar tween and punch delay have elapsed.
        Invoke("UpdateView", 1f);
    }

}
