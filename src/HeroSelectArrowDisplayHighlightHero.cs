/*
 * Shows left and right arrows around the highlighted hero, hiding the left arrow at the first hero
 * and the right arrow at the last. Any scroll of the list hides both and restarts a timer. Once
 * showAfterTime passes without further scrolling, EnableArrows shows them again for the last hero
 * received.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class HeroSelectArrowDisplayHighlightHero : HighlightedHero
{
    public RectTransform leftArrow;
    public RectTransform rightArrow;
    public ScrollRect scrollRect;

    public float showAfterTime;
    public bool arrowsEnabled;

    float initialYScale;
    HeroData cachedHeroData;

    Vector3 anchorLeft;
    Vector3 anchorRight;

    private void Awake()
    {
        // The left arrow's Y scale serves as the shown scale for both arrows.
        initialYScale = leftArrow.transform.localScale.y;
        anchorLeft = leftArrow.anchoredPosition;
        anchorRight = rightArrow.anchoredPosition;
    }
    private void Start()
    {
        scrollRect.onValueChanged.AddListener(ScrollRectChanged);
    }

    protected override void UpdateWithHero(HeroData data)
    {
        if(data == null)
        {          
            ShowArrow(leftArrow, false);
            ShowArrow(rightArrow, false);
            return;
        }
        cachedHeroData = data;

        int currentHeroIndex = Heroes.Instance.heroes.IndexOf(data);
        
        ShowArrow(leftArrow, currentHeroIndex != 0 && arrowsEnabled);
        ShowArrow(rightArrow, currentHeroIndex != Heroes.Instance.heroes.Count - 1 && arrowsEnabled);
    }

    void ShowArrow(RectTransform arrow, bool doShow)
    {
        arrow.DOKill();
        arrow.DOScaleY(doShow ? initialYScale : 0, 0.1f);
         
        // Each call resets the arrow to its rest position and restarts an endless nudge of 15
        // units outward and back; the left arrow moves left and the right arrow moves right.
        ArrowMoveAnim(arrow == leftArrow ? anchorLeft : anchorRight, arrow == leftArrow ? -15.0f : 15.0f, arrow);
    }

    void ArrowMoveAnim(Vector3 pos, float move, RectTransform arrow)
    {
        arrow.anchoredPosition = pos;
        arrow.DOAnchorPos(pos + Vector3.right * move, 0.75f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutCirc);
    }

    public void ScrollRectChanged(Vector2 value)
    {
        arrowsEnabled = false;
        UpdateWithHero(cachedHeroData);
        // Cancelling the pending call keeps the arrows hidden while scrolling continues, until it
        // stops for showAfterTime.
        CancelInvoke();
        Invoke("EnableArrows",showAfterTime);
    }

    void EnableArrows()
    {
        arrowsEnabled = true;
        UpdateWithHero(cachedHeroData);
    }
}
