/// <summary>
/// Holds at most one pending tutorial request and passes it to the view from Update, only once
/// ViewSwitcher.viewSwitchTokens is zero, so the tutorial does not open while a tracked view close
/// is still running. Show ignores requests while Cheats.hideTutorial is set, and a second request
/// before Update replaces the first. ShouldShow compares a per-tutorial counter in SlideboyPrefs
/// with maxTutorials, and returns false for any name outside the five cases. For example, with
/// maxTutorials 2 and the walking counter at 1 it returns true, and after one SaveShown it returns
/// false. ResetTutorials zeroes the five counters, and DisableTutorials sets each to maxTutorials
/// so ShouldShow turns false.
/// </summary>
public class Tutorials : SingletonBehaviour<Tutorials> 
{
	public int maxTutorials;
	public TutorialView view;
	private TutorialNames toShow;
	private bool shouldShow;

	public void Show(TutorialNames tutorial)
	{
		if (SingletonBehaviour<Cheats>.Instance.hideTutorial)
		{
			return;
		}
		shouldShow = true;
		toShow = tutorial;
	}

	void Update () 
	{
		if (shouldShow && SingletonBehaviour<ViewSwitcher>.Instance.viewSwitchTokens == 0)
		{
			view.Show(toShow);
			shouldShow = false;
		}
	}

	public void HideTutorials()
	{
		view.HideTutorials();
	}

	public bool ShouldShow(TutorialNames tutorial)
	{
		switch (tutorial)
		{
			case TutorialNames.JUMPING: return SlideboyPrefs.tutorialsShownJumping < maxTutorials;
			case TutorialNames.WALKING: return SlideboyPrefs.tutorialsShownWalking < maxTutorials;
			case TutorialNames.WALL_JUMPING: return SlideboyPrefs.tutorialsShownWallJumping < maxTutorials;
			case TutorialNames.SLIDING: return SlideboyPrefs.tutorialsShownSliding < maxTutorials;
			case TutorialNames.ENEMY_KILL: return SlideboyPrefs.tutorialsShownEnemyKill < maxTutorials;
		}
		return false;
	}

	public void SaveShown(TutorialNames tutorial)
	{
		switch (tutorial)
		{
			case TutorialNames.JUMPING: SlideboyPrefs.tutorialsShownJumping++; break;
			case TutorialNames.WALKING: SlideboyPrefs.tutorialsShownWalking++; break;
			case TutorialNames.WALL_JUMPING: SlideboyPrefs.tutorialsShownWallJumping++; break;
			case TutorialNames.SLIDING: SlideboyPrefs.tutorialsShownSliding++; break;
			case TutorialNames.ENEMY_KILL: SlideboyPrefs.tutorialsShownEnemyKill++; break;
		}
	}

	public void ResetTutorials()
	{
		SlideboyPrefs.tutorialsShownJumping = 0;
		SlideboyPrefs.tutorialsShownWalking = 0;
		SlideboyPrefs.tutorialsShownWallJumping = 0;
		SlideboyPrefs.tutorialsShownSliding = 0;
		SlideboyPrefs.tutorialsShownEnemyKill = 0;
	}

	public void DisableTutorials()
	{
		SlideboyPrefs.tutorialsShownJumping = maxTutorials;
		SlideboyPrefs.tutorialsShownWalking = maxTutorials;
		SlideboyPrefs.tutorialsShownWallJumping = maxTutorials;
		SlideboyPrefs.tutorialsShownSliding = maxTutorials;
		SlideboyPrefs.tutorialsShownEnemyKill = maxTutorials;
	}
}
