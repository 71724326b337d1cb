/*
 * Converts an item's anchored x into the horizontal normalized scroll position that SelectItem
 * tweens to.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectLocator : MonoBehaviour
{
    public RectTransform contentTransform;
    public RectTransform scrollRectTransform;

    /// <summary>
    /// Znajduje normalizedPosition.x dla OBIEKTU
    /// </summary>
    /// <param name="ofItem">Obiekt do znalezienia</param>
    public float GetScrollRectLocation(GameObject ofItem)
    {
        RectTransform t = ofItem.transform as RectTransform;

        // Divides the item's x, less half the viewport width, by the scrollable distance. For
        // example, content 1000, viewport 200 and an item at 500 give (500 - 100) / 800 = 0.5.
        float scrollRectWidth = contentTransform.rect.width - scrollRectTransform.rect.width;
        float itemOffset = t.anchoredPosition.x - scrollRectTransform.rect.width*.5f;
        float norm = itemOffset/scrollRectWidth;

        return norm;
    }

    void Update()
    {

    }
}
