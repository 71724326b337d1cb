/*
 * Shows the highlighted hero's achievement panel. Locked heroes and an empty highlight fold the
 * panel flat and grey the text, while unlocked heroes get a status text, an optional relic medal
 * and per-achievement views. For an unlocked hero the content is refreshed first; the panel then
 * grows from flat, or plays a flatten-and-back yoyo if it is already open. The text and relic
 * shown depend on max level and the marked relic together.
 */
using DG.Tweening;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;

public class SelectedHeroAchievements : HighlightedHero
{
    public AchievementView[] achievementViews;
    public SVGImage background;
    public SVGImage relic;

    public SVGAsset backgroundLocked;
    public SVGAsset backgroundUnlocked;
    public SVGAsset backgroundLvlMax;
    public SVGAsset backgroundRelic;

    public TranslableString completeToLvlUpTranslation;
    public TranslableString levelMaxTranslation;
    public TranslableString emblemUnlockedTranslation;

    public Color enabledTextColor;
    public Color disabledTextColor;

    public Text text;

    protected override void UpdateWithHero(HeroData data)
    {
        if (data == null)
        {
            HighlightLocked(data);
            return;
        }

        if (data.IsLocked())
        {
            HighlightLocked(data);
        }
        else
        {
            HiglightUnlocked(data);
        }
    }

    void HighlightLocked(HeroData data)
    {
        transform.DOKill();
        // Keeps x at 1 and zeroes y and z, so the panel folds flat vertically.
        transform.DOScale(Vector3.zero + Vector3.right, .125f);
        text.color = disabledTextColor;

    }

    void HiglightUnlocked(HeroData data)
    {
        transform.DOKill();

        UpdateBackground(data);
        UpdateAchievements(data);

        // Below half height the panel counts as folded and grows back. Otherwise it snaps to full
        // size and dips to flat and back over two 0.125 s loops.
        if (transform.localScale.y < 0.5f)
        {
            transform.DOScale(Vector3.one, .125f);
        }
        else
        {
            transform.localScale = Vector3.one;
            transform.DOScale(Vector3.zero + Vector3.right, .125f).SetLoops(2, LoopType.Yoyo).OnStepComplete(() =>
            {
                if (transform.localScale.y > 0.5f) return;
            });
        }
    }

    void UpdateAchievements(HeroData data)
    {
        // With a marked relic, every achievement view is turned off instead of filled.
        bool hasRelic = (int) data.markedRelic != HeroData.noMarkedRelic;


        var achievements = data.GetActiveAchievements();



        for (int i = 0; i < achievements.Length; i++)
        {
            if (hasRelic)
            {
                achievementViews[i].gameObject.SetActive(false);
            }
            else
            {
                if (i >= achievementViews.Length) return;
                achievementViews[i].gameObject.SetActive(true);
                // Completed achievements show as COMPLETED and the rest as HIDDEN, each with its
                // progress fraction.
                achievementViews[i].Show(achievements[i], achievements[i].ProgressFrac(),
                    achievements[i].completed ? AchievementStates.COMPLETED : AchievementStates.HIDDEN);
            }

        }
        // Views past this hero's achievements keep no earlier hero's.
        for (int i = achievements.Length; i < achievementViews.Length; i++)
            achievementViews[i].gameObject.SetActive(false);
    }

    void UpdateBackground(HeroData withData)
    {
        bool maxLevel = withData.GetHeroLevel() == HeroData.maxLevel;
        bool hasRelic = (int) withData.markedRelic != HeroData.noMarkedRelic;

        text.color = enabledTextColor;

        // Three cases set the text: below max without a relic, max without a relic, and max with a
        // relic. A relic below max level matches none of them and sets no text.
        if (!maxLevel && !hasRelic)
        {
            text.text = completeToLvlUpTranslation.Get();

        }

        if (maxLevel && !hasRelic)
        {
            text.text = levelMaxTranslation.Get();
        }

        // The medal image is enabled only in the max-level-with-relic case.
        if (maxLevel && hasRelic)
        {
            relic.enabled = true;
            relic.vectorGraphics = RelicChests.Instance.GetMedalImage((int) withData.markedRelic);
            text.text = emblemUnlockedTranslation.Get();
        }
        else
            relic.enabled = false;
    }

    void UpdateAchievementsLocked()
    {
        background.vectorGraphics = backgroundLocked;

        foreach (AchievementView a in achievementViews)
        {
            a.gameObject.SetActive(false);
        }
    }


}
