/*
 * Counts highlighted-hero changes and opens the special offer view after a random number of them,
 * unless all characters are already bought.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialOfferTriggerHighlightHero : HighlightedHero
{
    /// <summary>
    /// -1 means not yet drawn. The first non-null hero draws a count from minScrolls up to
    /// maxScrolls - 1, and each later hero lowers it toward 0.
    /// </summary>
    public int count = -1;

    public int minScrolls;
    public int maxScrolls;

    public float minShowTime;

    float lastShowTime;

    protected override void UpdateWithHero(HeroData data)
    {
        if (data == null) return;
        if (Purchasing.Instance.allCharacters) return;

        if (count == -1)
            RefreshCount();

        if (count > 0)
        {
            --count;
        }

    }

    protected override void Update()
    {
        base.Update();

        if (Purchasing.Instance.allCharacters) return;

        // At 0, the offer waits until the list is still, minShowTime has passed since the last
        // show and purchasing has started; it then redraws the count.
        if (count == 0 && !selectItem.isAnimating && !selectItem.isDragging && TimePassed() && Purchasing.Instance.startedModule)
        {
            lastShowTime = Time.time;
            RefreshCount();
            ViewSwitcher.Instance.SwitchView(ViewNames.SPECIAL_OFFER);
        }

    }

    private void RefreshCount()
    {
        if (Cheats.Instance.specialOfferAllTheTime)
        {
            count = 3; return;
        }

        count = Random.Range(minScrolls, maxScrolls);
    }

    bool TimePassed()
    {
        return (Time.time - lastShowTime > minShowTime);
    }
}
