/*
 * Highlights the selector item at the current hero index divided by 12 with integer division, so
 * index 25 gives item 2. The first highlight waits for the first Update, and each later enable
 * repeats it directly.
 */
using DG.Tweening;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;

public class MultiHeroHighlightItem : MonoBehaviour
{
    public SelectItem selector;
    bool started = false;

    void OnEnable()
    {
        int highlighted = HeroSelect.Instance.GetHighlightedIndex()/12;
        
        if(started)
            selector.Highlight(highlighted);
    }

    void Update()
    {
        if (!started)
        {
            started = true;
            int highlighted = HeroSelect.Instance.GetHighlightedIndex() / 12;

            selector.Highlight(highlighted);
        }
    }
}
