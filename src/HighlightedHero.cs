/*
 * Base for views that follow SelectItem.highlightedItem. Update compares it with the last seen
 * object each frame and, on a change, passes the matching hero to the subclass's UpdateWithHero,
 * or null when nothing is highlighted.
 */
using UnityEngine;

public abstract class HighlightedHero : MonoBehaviour
{
    public SelectItem selectItem;

    int distanceFromHighlightedItem;

    protected GameObject lastHighlightedGameObject;


    protected abstract void UpdateWithHero(HeroData data);

    
    protected virtual void Update()
    {
        if (selectItem.highlightedItem != lastHighlightedGameObject)
        {
            UpdateHighlightedHero();
        }
    }

    void OnEnable()
    {
        // Refreshes on re-enable only if a hero was shown before, since Update does not run while
        // disabled and misses changes made then.
        if (lastHighlightedGameObject != null)
            UpdateHighlightedHero();
    }

    void UpdateHighlightedHero()
    {
        if (selectItem.highlightedItem == null)
        {
            UpdateWithHero(null);
            lastHighlightedGameObject = null;
            return;
        }
        lastHighlightedGameObject = selectItem.highlightedItem;

        UpdateWithHero(HeroSelect.Instance.HeroForListItem(lastHighlightedGameObject.transform));
    }
}
