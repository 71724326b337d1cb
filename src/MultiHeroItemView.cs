/*
 * Fills one grid cell with the hero at heroOffset plus the cell's sibling index, or hides the cell
 * when that index is past the hero list. OnEnable runs the badge, progress text, Spine skeleton
 * and relic updates in that order. UpdateRelics must run after UpdateBadge because it reads the
 * progress container's active state that UpdateBadge set. ShowHero highlights the cell's hero in
 * hero select and goes back.
 */
using DG.Tweening;
using Spine.Unity;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;

public class MultiHeroItemView : MonoBehaviour
{
    public GameObject container;
    public GameObject progressContainer;
    public GameObject padlock;
    public GameObject lvlMaxBg;
    public GameObject relicEmblem;
    public SVGImage relicImage;
    public SkeletonGraphic spine;
    public int heroOffset;
    public Image badge;
    public Text achievementsCount;
    public GameObject achievementsCountBg;
    public GameObject lvlMaxBadge;
    public Sprite[] badges;
    public Sprite naBadge;
    public Material lockedMat;
    public Material unlockMat;

    HeroData myHero;

    public void ShowHero()
    {
        if (myHero == null)
            return;

        HeroSelect.Instance.SetHighlighted(myHero, true);
        ViewSwitcher.Instance.Back();
    }
    

    void OnEnable()
    {
        // Cleared first so that ShowHero does nothing for a cell that stays empty.
        myHero = null;
        int index = heroOffset + gameObject.transform.GetSiblingIndex();

        if (index >= Heroes.Instance.heroes.Count)
        {
            container.SetActive(false);
            return;
        }

        myHero = Heroes.Instance.heroes[index];

        UpdateBadge(myHero);
        UpdateAchievmenets(myHero);
        UpdateSkeleton(myHero);
        UpdateRelics(myHero);

        container.SetActive(true);
    }



    void UpdateBadge(HeroData hero)
    {
        if (hero.IsLocked())
        {
            badge.sprite = naBadge;
            lvlMaxBadge.SetActive(false);
            progressContainer.SetActive(false);
            padlock.SetActive(true);
        }
        else
        {
            progressContainer.SetActive(true);
            padlock.SetActive(false);
            // Level is 1-based, so level 1 uses badges[0].
            badge.sprite = badges[hero.GetHeroLevel() - 1];
            lvlMaxBadge.SetActive(hero.GetHeroLevel() == HeroData.maxLevel);
        }
    }

    void UpdateAchievmenets(HeroData hero)
    {
        achievementsCount.text = hero.GetHeroProgress() + "/" + HeroData.maxProgress;
    }

    void UpdateSkeleton(HeroData withHero)
    {
        spine.Clear();
        spine.skeletonDataAsset = Heroes.Instance.GetSkeletonData(withHero);
        spine.initialSkinName = withHero.GetCurrentSkin();
        // The data asset and skin are assigned before Initialize(true), which builds the skeleton
        // from them. FlipX and the material are then applied to that skeleton.
        spine.Initialize(true);

        spine.Skeleton.FlipX = true;
        spine.material = withHero.IsLocked() ? lockedMat : unlockMat;
    }

    void UpdateRelics(HeroData withHero)
    {
        bool hasRelic = (int) withHero.markedRelic != HeroData.noMarkedRelic;
        bool isLevelMax = withHero.GetHeroLevel() == HeroData.maxLevel;

        lvlMaxBg.SetActive(isLevelMax && !hasRelic);
        achievementsCountBg.SetActive(!isLevelMax);

        // A relic hides the progress, and a container already hidden for a locked hero stays
        // hidden.
        progressContainer.SetActive(!hasRelic && progressContainer.activeSelf);
        relicEmblem.SetActive(hasRelic);
        relicImage.gameObject.SetActive(hasRelic);

        if(hasRelic)
            relicImage.vectorGraphics = RelicChests.Instance.GetMedalImage((int) withHero.markedRelic);

    }

}
