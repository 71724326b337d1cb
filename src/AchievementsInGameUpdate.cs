/*
 * Follows achievement progress during a run. StartUpdating takes a snapshot of the hero's active
 * achievements, and each frame Update refreshes live progress and level. It shows each newly
 * completed achievement once on the single presentation view and loads a new set once the whole
 * set is shown. After StartUpdating it also shows a preview of the starting achievements, unless
 * the hero is at max level, and EndUpdating stops all of this.
 */
using UnityEngine;
using System;
using System.Linq;

public class AchievementsInGameUpdate : SingletonBehaviour<AchievementsInGameUpdate> 
{
    public AchievementView achievementPresentation;
    /// <summary>
    /// Null while not updating; Update checks this and does nothing between EndUpdating and the
    /// next StartUpdating.
    /// </summary>
    private AchievementOnlineProgress[] currentAchievements = null;

    public AchievementView[] beginAchievementsPreview;
    public GameObject levelUpAnimation;

    /// <summary>
    /// cachedLevel stays behind newLevel until ActivateLevelUpAnimation syncs them, so a gap
    /// between the two means a level-up is waiting to be shown.
    /// </summary>
    private int cachedLevel;
    private int newLevel;

    private HeroData currentHero;
    private bool previewAchievements;

    public bool canLevelUp
    {
        // Example: cachedLevel 4, newLevel 5 gives false until ActivateLevelUpAnimation sets
        // cachedLevel to 5 and the animation object is hidden again.
        get { return cachedLevel == newLevel && !levelUpAnimation.activeSelf; }
        set { }
    }

    public bool isLevellingUp
    {
        get { return cachedLevel != newLevel || levelUpAnimation.activeSelf; }
        set { }
    }
   
    public void StartUpdating()
    {
        GetAchievements();

        currentHero = Heroes.Instance.current;
        cachedLevel = currentHero.GetHeroLevel();
        newLevel = cachedLevel;
        
        // At max level there is no preview, but the per-frame completion tracking still runs.
        if(Heroes.Instance.current.IsMaxLevel()) return;

        Invoke("PreviewAchievements", 0.5f);
    }

    public void ActivateLevelUpAnimation()
    {
        levelUpAnimation.SetActive(true);
        cachedLevel = newLevel;
    }

    /// <summary>
    /// Returns false while any preview view is still active, so a new preview doesn't replace one
    /// on screen.
    /// </summary>
    bool CanPreviewAchievements()
    {
        foreach (var previewAch in beginAchievementsPreview)
        {
            if (previewAch.gameObject.activeSelf)
                return false;
        }
        return true;
    }

    public void PreviewAchievements()
    {
        // Only sets a flag; Update does the actual preview, and keeps retrying each frame while a
        // preview view is still active.
        previewAchievements = true;
    }

    void ActualPreviewAchievements()
    {
        if (!CanPreviewAchievements()) return;
        // Indexes beginAchievementsPreview with the same index as currentAchievements, so it needs
        // at least as many preview views as active achievements.
        for (int i = 0; i < currentAchievements.Length; ++i)
        {
            beginAchievementsPreview[i].JustPreview(currentAchievements[i].achievement);
            beginAchievementsPreview[i].gameObject.SetActive(true);
        }
        previewAchievements = false;
    }

    /// <summary>
    /// A struct: Update changes hasShown and toShow, and these changes last only because the caller
    /// runs it on the array element itself and not on a copy.
    /// </summary>
    struct AchievementOnlineProgress
    {
        public AbstractAchievmenet achievement;
        public bool hasShown, toShow;

        public AchievementOnlineProgress(AbstractAchievmenet ach)
        {
            // Achievements already complete at the start count as shown, so only ones completed
            // during this run get announced.
            hasShown = ach.completed;
            toShow = false;
            achievement= ach;
        }

        public void Update(AchievementView onView, int shownAchievements)
        {
            // Once toShow is set it stays set until Show succeeds, so a completion waits while the
            // view is busy.
            if(!toShow && !hasShown)
                toShow = achievement.completed;

            // The level-up flag is true when exactly two achievements are already completed and
            // shown, so the one shown now completes the set of three.
            Show(onView, shownAchievements == 2);
        }

        void Show(AchievementView onView, bool levelUp)
        {
            // All achievements share one view, so only one announcement is visible at a time and
            // the others wait for it to close.
            if (toShow && !onView.gameObject.activeSelf && !hasShown)
            {
                onView.JustCompletedPreview(achievement, levelUp);
                onView.gameObject.SetActive(true);
                hasShown = true;
                toShow = false;
            }
        }
    }

    void GetAchievements()
    {
        currentAchievements =
            Heroes.Instance.current
            .GetActiveAchievements()
            .Select(ach =>
                new AchievementOnlineProgress(ach)
            ).ToArray();
    }

    public void EndUpdating()
    {
        currentAchievements = null;
    }

    protected override void Awake()
    {
        base.Awake();
        currentAchievements = null;
    }
	
	void Update () 
    {
        // While a movie controls the hero, progress and announcements are paused.
        if (HeroMovieControl.Instance.controlledByMovie) return;

        if (currentAchievements == null) return;

        // newLevel changes only when the live progress check reports a change; the level-up itself
        // is shown elsewhere.
        if (currentHero.UpdateProgressLive())
            newLevel = currentHero.GetHeroLevel();

        for (int i = 0; i < currentAchievements.Length; ++i)
        {
            // The count is worked out again for each element, so an announcement made earlier in
            // the same loop counts for the elements after it.
            currentAchievements[i].Update(achievementPresentation, 
                currentAchievements.Where(a => a.achievement.completed && a.hasShown).Count());
        }

        // When every achievement in the set is completed and shown, a fresh snapshot is taken,
        // which loads the hero's next active set.
        if (currentAchievements.Where(a => a.achievement.completed && a.hasShown).Count() == HeroData.maxProgress)
            GetAchievements();

        if (previewAchievements)
            ActualPreviewAchievements();
	}
}
