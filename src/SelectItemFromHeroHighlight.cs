/*
 * Snaps the selector to HeroSelect's highlighted index. The first snap waits for the first Update
 * after start, and later enables snap at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectItemFromHeroHighlight : MonoBehaviour
{
    public SelectItem selector;
    private bool started;

    void OnEnable()
    {
        if (started)
        {
            HighlightCurrent();
        }
    }

    void Update()
    {
        if (!started)
        {
            started = true;
            HighlightCurrent();
        }
    }

    void HighlightCurrent()
    {
        int highlighted = HeroSelect.Instance.GetHighlightedIndex(true);

        selector.Highlight(highlighted);
    }

}
