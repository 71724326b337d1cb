/*
 * Shows or hides an element for the highlighted hero. It stays hidden while all characters are
 * owned or the purchasing module has not started; otherwise it scales open for a locked hero, and
 * for an unlocked one it collapses and then deactivates.
 */
using UnityEngine;
using DG.Tweening;

public class BuyAllHeroesHighlightedHero : HighlightedHero
{
    public RectTransform toAnimate;
    Vector3 initialScale;

    private void Awake()
    {
        initialScale = toAnimate.localScale;             
    }

    protected override void UpdateWithHero(HeroData data)
    {
        if (data == null)
            return;

        if (Purchasing.Instance.allCharacters || !Purchasing.Instance.startedModule)
        {
            if (toAnimate.gameObject.activeSelf)
                toAnimate.gameObject.SetActive(false);

            return;
        }
        else
        {
            if(!toAnimate.gameObject.activeSelf)
                toAnimate.gameObject.SetActive(true);
        }

        bool doShow = data.IsLocked();

        // Stops any running scale tween, so only the newest target and its completion callback
        // apply.
        toAnimate.DOKill();
        toAnimate.DOScaleY(doShow ? initialScale.y : 0.0f, 0.1f).OnComplete(() =>
        {
            if (!doShow)
                toAnimate.gameObject.SetActive(false);
        });            
    }
}
