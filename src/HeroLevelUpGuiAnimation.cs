/*
 * Plays a level-up banner each time the object is enabled. The hero skeleton slides in from the
 * left while the level-up label scrolls across, then the hero cheers and switches from startSkin
 * to changedSkin at transitionMoment. Finally it idles and slides out to the right. The steps are
 * timed with Invoke, so they follow scaled time.
 */
using DG.Tweening;
using UnityEngine;

using Spine.Unity;
using Spine;

public class HeroLevelUpGuiAnimation : MonoBehaviour
{
	[SpineAnimation]
	public string idleAnim;

	[SpineAnimation]
	public string hoorayAnim;

	public RectTransform skeletonTransform;
	public RectTransform levelUpTransform;
	public SkeletonGraphic skeleton;

	public float entryDuration;
	public float jumpDuration;

	public AnimationCurve animationSmoothing;


	public string startSkin;
	public string changedSkin;
	public float transitionMoment;

	bool started;

	void OnEnable ()
	{
		Prepare ();
		// On the first enable Start has not run yet, so Start does the skin setup; later enables
		// reset the skin here.
		if (started) {
			InitialSkin ();
			Idle ();
		}
		// Lasts for both slides plus the jump, so the label is still moving while the hero exits.
		levelUpTransform.DOAnchorPosX (-400, entryDuration * 2 + jumpDuration)
			.SetEase (animationSmoothing);
		skeletonTransform.DOAnchorPos (Vector2.zero + Vector2.down * 65f, entryDuration);
		Invoke ("BeHappy", entryDuration);
		Invoke ("ChangedSkin", entryDuration + transitionMoment);
		Invoke ("Idle", entryDuration + jumpDuration);
		Invoke ("GoOut", entryDuration + jumpDuration);
	}

	void Start ()
	{
		if (!started) {
			started = true;
			InitialSkin ();
			Idle ();
		}
	}

	void BeHappy ()
	{
		skeleton.AnimationState.SetAnimation (0, hoorayAnim, false);
	}

	private void InitialSkin ()
	{
		skeleton.Clear ();
		skeleton.skeletonDataAsset = Heroes.Instance.GetCurrentHeroSkeletonData ();
		skeleton.initialSkinName = startSkin;
		skeleton.Initialize (true);
	}

	private void ChangedSkin ()
	{
		skeleton.Skeleton.SetSkin (changedSkin);
	}

	private void Idle ()
	{
		skeleton.AnimationState.SetAnimation (0, idleAnim, true);
	}

	private void GoOut ()
	{
		skeletonTransform.DOAnchorPos (Vector2.zero + Vector2.right * 400f + Vector2.down * 65f, entryDuration);
	}

	private void Prepare ()
	{
		skeletonTransform.anchoredPosition = Vector2.zero + Vector2.left * 400f + Vector2.down * 65f;
		levelUpTransform.anchoredPosition = Vector2.zero - Vector2.left * 400f + Vector2.down * 80f;
		// Stops skeleton tweens left over from a previous showing so they do not fight the new
		// slide-in.
		skeletonTransform.DOKill ();
	}
}
