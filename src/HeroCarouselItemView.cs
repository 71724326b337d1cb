/*
 * One card in the hero carousel. It finds its hero from its sibling position, then shows the name,
 * level bar, border, background, padlocks and a Spine preview styled for the locked or unlocked
 * state. Clicking an unlocked card makes its hero current and highlights its position. It then
 * refreshes the checkmark on every registered card, so each card's checkmark follows whether its
 * hero is current. A card refreshes once in Start and again on each later enable.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using SVGImporter;
using DG.Tweening;
using Spine.Unity;

public class HeroCarouselItemView : MonoBehaviour, IPointerClickHandler
{
    [Header("Links")]
    public Text heroName;
    public SkeletonGraphic spine;
    public Image background;
    public SVGImage border;
    public HeroSelectLevelBar levelView;
    public HeroData data;
    public Graphic currentCheckmark;
    public GameObject[] padlocks;
    public SelectItem selectItem;

    [Header("Locked Data")]
    public SVGAsset lockedBorder;
    public Material lockedMaterial;
    public Material lockedBgMaterial;

    [Header("Unlocked Data")]
    public SVGAsset unlockedBorder;
    public Material unlockedMaterial;
    public Material unlockedBgMaterial;

    /// <summary>
    /// Shared by all cards, filled in Start and left in OnDestroy; a click refreshes every card's
    /// checkmark through it.
    /// </summary>
    static List<HeroCarouselItemView> instances;

    bool started = false;

    public void RefreshView()
    {                
        // The hero comes from the card's sibling index, so reordering siblings changes which hero
        // this card shows.
        data = HeroSelect.Instance.HeroForListItem(transform);

        gameObject.name = "Hero Item: " + data.GetName();
        levelView.UpdateWith(data);
        if (data.IsLocked())
        {
            UpdateLocked();
        }
        else
        {
            UpdateUnlocked();
        }
    }

    public HeroData GetData()
    {
        return data;
    }

    public void UpdateCheckmark()
    {
        // A fade still running ends first, so the check below sees the state it leaves.
        currentCheckmark.DOKill(true);
        currentCheckmark.transform.DOKill(true);
        bool doActivate = data == Heroes.Instance.current;
        // There is nothing to animate when the checkmark's enabled state already matches.
        if (doActivate == currentCheckmark.enabled)
            return;
        else
        {
            // Appearing starts transparent at 1.5x scale and fades and shrinks in. Disappearing
            // runs the reverse and disables the graphic when it ends.
            currentCheckmark.color = doActivate? Color.white.Transparent(0) : Color.white ;
            currentCheckmark.transform.localScale = doActivate ? Vector3.one * 1.5f : Vector3.one;
            if (doActivate)
                currentCheckmark.enabled = true;

            currentCheckmark.DOColor(doActivate ? Color.white : Color.white.Transparent(0),0.25f);
            currentCheckmark.transform.DOScale(doActivate ? Vector3.one : Vector3.one * 1.5f,0.25f).OnComplete(()=> {
                if (doActivate)
                {
                    currentCheckmark.transform.localScale = Vector3.one;
                }
                else
                {
                    currentCheckmark.enabled = false;
                    currentCheckmark.transform.localScale = Vector3.one;
                }
            });
        }
    }


    void OnEnable()
    {
        // Skips the enable that comes before Start, since Start does the first refresh and
        // registers the card.
        if (!started)
            return;

        RefreshView();
    }

    void Start()
    {
        if (started)
            return;
        started = true;
        if (instances == null)
            instances = new List<HeroCarouselItemView>();
        instances.Add(this);

        RefreshView();
    }

    void OnDestroy()
    {
        if (instances != null)
            instances.Remove(this);
    }


    void UpdateLocked()
    {
        heroName.text = data.GetName();
        
        foreach(GameObject padlock in padlocks)
        {
            padlock.SetActive(true);
        }
        border.vectorGraphics = lockedBorder;
        background.material = lockedBgMaterial;
        background.sprite = data.heroSelectBg;

        // A locked card hides the checkmark outright instead of animating it.
        currentCheckmark.enabled = false;

        UpdateSpine();
    }

    void UpdateUnlocked()
    {
        foreach (GameObject padlock in padlocks)
        {
            padlock.SetActive(false);
        }
        border.vectorGraphics = unlockedBorder;
        heroName.text = data.GetName();
        background.sprite = data.heroSelectBg;
        background.material = unlockedBgMaterial;

        UpdateCheckmark();
        UpdateSpine();
    }

    void UpdateSpine()
    {
        // The graphic is cleared and reinitialized so the new skeleton data and skin take effect.
        // The flip is set after Initialize because Initialize builds a new skeleton.
        spine.Clear();

        spine.skeletonDataAsset = Heroes.Instance.GetSkeletonData(data);
        spine.initialSkinName = data.GetCurrentSkin();
        
        spine.Initialize(true);

        spine.Skeleton.FlipX = true;

        spine.material = data.IsLocked() ? lockedMaterial : unlockedMaterial;
    }

    public void OnPointerClick(PointerEventData pointerEventData)
    {
        // Data is null when HeroForListItem finds no hero for this position, for example the first
        // item on TV.
        if (data == null || data.IsLocked())
            return;

        Heroes.Instance.current = data;
        selectItem.Highlight(transform.GetSiblingIndex());

        instances.ForEach(e => e.UpdateCheckmark());
    }
}
