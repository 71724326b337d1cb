/*
 * Snaps a horizontal ScrollRect so that one child of items is centered, and records that child as
 * highlightedItem, which HighlightedHero subclasses watch. While not dragging or animating, Update
 * waits until the scroll slows to highlightAtVelocity or sits near either end. It then picks the
 * child closest in x to centerCompare, and Animate tweens normalizedPosition to it in 0.25 s with
 * manual scrolling disabled. Dragging clears the highlight until a new snap finishes.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelectItem : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public Transform centerCompare;
    public ScrollRectLocator rectLocator;
    public RectTransform items;
    public ScrollRect scroll;

    public GameObject highlightedItem;

    public bool isDragging;
    public bool isAnimating;

    public float highlightAtVelocity;

    Tweener scrollingAnim;

    public void Highlight(int itemIndex)
    {
        if (itemIndex >= items.childCount)
        {
            return;
        }


        Animate(items.GetChild(itemIndex));
    }

    void Awake()
    {
        isDragging = false;
    }

    void Update()
    {
        if (!isDragging && !isAnimating)
        {
            if (scroll.velocity.magnitude <= highlightAtVelocity ||
                (scroll.normalizedPosition.x < 0.01f || scroll.normalizedPosition.x > 0.99f))
            {
                // Runs while residual velocity above 10 remains or nothing is highlighted, so a
                // settled list that already has a highlight is left alone.
                if (scroll.velocity.magnitude > 10 || highlightedItem == null)
                {
                    HighlightNearest();
                }
            }
        }


    }

    void HighlightNearest()
    {
        Transform highlight = null;
        float distance = float.MaxValue;
        foreach (Transform t in items)
        {
            float d = Mathf.Abs(t.position.x - centerCompare.transform.position.x) ;
            if (d < distance)
            {
                distance = d;
                highlight = t;
            }
        }

        if (highlight != null)
            Animate(highlight);
    }

    void Animate(Transform t)
    {
        if (scrollingAnim != null)
        {
            scrollingAnim.Kill();
            scrollingAnim = null;

            // An interrupted snap is ended through AnimEnd with the new target, which restores the
            // scroll state before the next tween starts.
            AnimEnd(t.gameObject);
        }

        scroll.horizontal = false;
        isAnimating = true;
        Vector2 targetPosition = new Vector2(rectLocator.GetScrollRectLocation(t.gameObject), 0);
        scrollingAnim = DOTween.To(() => scroll.normalizedPosition, (s) =>
        {
            scroll.normalizedPosition = s;
        }, targetPosition, .25f).OnComplete(() =>
        {
            AnimEnd(t.gameObject);
        });
    }

    void AnimEnd(GameObject toHighlight)
    {
        scroll.horizontal = true;
        isAnimating = false;
        // A drag that began during the tween leaves nothing highlighted.
        highlightedItem = isDragging ? null : toHighlight; 
        scrollingAnim = null;
    }

    public void OnBeginDrag(PointerEventData data)
    {
        isDragging = true;
        highlightedItem = null;
    }

    public void OnEndDrag(PointerEventData data)
    {
        isDragging = false;
    }
}
