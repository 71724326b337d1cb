/*
 * Pauses the game by showing an overlay with achievement progress. Activating the object runs
 * OnEnable, which freezes time, shows the canvas and refreshes the previews. UnPause fades the
 * canvas out and then deactivates it, and OnDisable restores normal time.
 */
using UnityEngine;
using DG.Tweening;


public class PauseView : MonoBehaviour
{
	public CanvasGroup canvas;

	public AchievementView[] achievementsPreview;



	public void Pause()
	{
		if (!SingletonBehaviour<Movies>.Instance.showingPause )
			return;
		SingletonBehaviour<HurryUppers>.Instance.SupressHurryUppers (true);
		gameObject.SetActive (true);
	}

	public void UnPause()
	{
		SingletonBehaviour<HurryUppers>.Instance.SupressHurryUppers (false);
		// The tween ignores timeScale, which is 0 while paused; otherwise the fade would never
		// progress and the view would stay active.
		canvas.DOFade (0, 0.25f).SetUpdate (UpdateType.Normal, true).OnComplete (() => gameObject.SetActive (false));
	}

	public void Forfeit()
	{
		UnPause ();
		SingletonBehaviour<ForfeitGame>.Instance.Forfeit ();
	}

	void OnEnable () {
		Debug.Log ("SHOULD PAUSE");
		Time.timeScale = 0;
		canvas.alpha = 1;
		UpdateAchievements ();
	}

	void UpdateAchievements() 
	{
        var achivs = SingletonBehaviour<Heroes>.Instance.current.GetActiveAchievements();
        // Fills previews only up to the number of active achievements. With 3 previews and 2
        // achievements, previews 0 and 1 are updated and the loop returns at i = 2, leaving the
        // third unchanged.
        for (int i = 0; i < achievementsPreview.Length; i++)
        {

			if (achivs.Length <= i) { return; }

			var achievement = achivs[i];
			var preview = achievementsPreview[i];

			UpdateAchievement(achievement, preview);
		}

	}

	void UpdateAchievement(AbstractAchievmenet achievement, AchievementView view) {

		// An achievement counts as completed when its progress reaches 1 or its completed flag is
		// set.
		view.Show (achievement, 
					achievement.ProgressFrac(), 
					(achievement.ProgressFrac () >= 1 || achievement.completed)? AchievementStates.COMPLETED : AchievementStates.INPROGRESS, null);
	}

	void OnDisable () {
        // While quitting, timeScale is left unchanged.
        if (ApplicationIsQuitting.isQuit)
            return;

		Time.timeScale = 1;
	}
}
