/*
 * Shows the end-of-run result screen. Proc advances the current hero's progress once, fills each
 * AchievementView from the returned scenario, and animates the level bar. When the level rose, it
 * blocks view switching and shows the level-up revealer three seconds later. The cached scenario
 * makes later Proc calls no-ops until ResetProc clears it.
 */
using UnityEngine;

public class AchievementPanel : MonoBehaviour
{
    public AchievementView[] views;
    public HeroLevelView levelView;
    public GameObject levelUpRevealer;
    public HeroLevelUpGuiAnimation levelUpAnimation;
    public HeroFace theFace;
    public Command interstitialCommand;
	public SVGImporter.SVGImage relic;
    /// <summary>
    /// Non-null once Proc has run; it blocks a second progress step for the same result screen.
    /// </summary>
    private HeroProgressScenario cachedScenario;

    public bool Proc()
    {
        // Without this guard a repeated call would run ProgressCurrentHero again and count the
        // same run twice.
        if (cachedScenario != null) return false;

        if(interstitialCommand != null)
            interstitialCommand.Execute();

		// Hidden first so a relic left from an earlier hero doesn't stay visible when none is
		// marked.
		relic.enabled = false;
		if ((int)Heroes.Instance.current.markedRelic != HeroData.noMarkedRelic)
			ShowRelic();

        // Read before ProgressCurrentHero so the level-up animation can compare the skin before
        // and after the level change.
        string startSkin = Heroes.Instance.current.GetCurrentSkin();
        levelUpRevealer.SetActive(false);
        levelView.PrepareView ();
        var res = Heroes.Instance.ProgressCurrentHero ();

        int i = 0;
        // Uses the same index into every scenario array, so each array needs at least views.Length
        // entries.
        foreach (var view in views)
        {
            view.gameObject.SetActive(true);
            // New achievements go to the views only when the whole set was completed and a
            // replacement set was produced; otherwise the view gets null.
            if (res.newAchievements != null && res.allCompleted)
            {
                view.Show(res.achievements[i], res.previousFracs[i], res.achievementStates[i], res.newAchievements[i]);
            }
            else
            {
                view.Show(res.achievements[i], res.previousFracs[i], res.achievementStates[i], null);
            }
            ++i;
        }

        levelView.ProgressLevel(res.startLevel, res.endLevel, res.startLevelProgress, res.endLevelProgress);

        if (res.startLevel < res.endLevel)
        {
            // Stays blocked until RevealLevelUp runs, so the player can't leave before the
            // level-up is revealed.
            ViewSwitcher.Instance.blockView = true;
            string nowSkin = Heroes.Instance.current.GetCurrentSkin();

            levelUpAnimation.startSkin = startSkin;
            levelUpAnimation.changedSkin = nowSkin;

            Invoke("RevealLevelUp", 3f);

            cachedScenario = res;
            return true;
        }

        cachedScenario = res;
        return false;
    }

    void ShowRelic()
    {
		relic.enabled = true;
		relic.vectorGraphics = SingletonBehaviour<RelicChests>.Instance.GetMedalImage((int)Heroes.Instance.current.markedRelic);        
    }

    /// <summary>
    /// Must be called before the next run's Proc, or that Proc returns false without doing
    /// anything.
    /// </summary>
    public void ResetProc()
    {
        cachedScenario = null;
    }

    void RevealLevelUp()
    {
        ViewSwitcher.Instance.blockView = false;
        levelUpRevealer.SetActive(true);
    }
}
