/*
 * Shows the same level-up banner as HeroLevelUpGuiAnimation, but while the game is paused. It sets
 * Time.timeScale to 0 and runs every tween and callback with SetUpdate(true), so they advance on
 * unscaled time. The hero goes from the current hero's previous skin to its current skin. The
 * off-screen distance is larger on TV, and OnDisable sets timeScale back to 1.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;
using Spine;

public class HeroLevelUpGuiAnimationTimeScale : MonoBehaviour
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

	Sequence callbacksequence;

	public AnimationCurve animationSmoothing;

	public string startSkin;
	public string changedSkin;
	public float transitionMoment;

	bool started;

	void OnEnable ()
	{
		Prepare ();
		if (started) {
			InitialSkin ();
			Idle ();

			// Pauses gameplay. On the first enable Start does the pause instead.
			Time.timeScale = 0;
		}
		levelUpTransform.DOAnchorPosX (-GetOffscreenAnimationWidth (), entryDuration * 2 + jumpDuration)
			.SetEase (animationSmoothing).SetUpdate (true);
		skeletonTransform.DOAnchorPos (Vector2.zero + Vector2.down * 65f, entryDuration)
			.SetUpdate (true);

		// A DOTween sequence on unscaled time replaces Invoke, which would stall at timeScale 0.
		// Prepare kills the sequence on the next enable so its old callbacks do not fire.
		callbacksequence = DOTween.Sequence ();
		callbacksequence.InsertCallback (entryDuration, () => {
			BeHappy ();
		});
		callbacksequence.InsertCallback (entryDuration + transitionMoment, () => {
			ChangedSkin ();
		});
		callbacksequence.InsertCallback (entryDuration + jumpDuration, () => {
			Idle ();
		});
		callbacksequence.InsertCallback (entryDuration + jumpDuration, () => {
			GoOut ();
		});
		callbacksequence.SetUpdate (true);
	}

	void Start ()
	{
		if (!started) {
			started = true;
			InitialSkin ();
			Idle ();
			Time.timeScale = 0;
		}
	}

	void OnDisable ()
	{
		// Always sets normal speed, whatever timeScale was before the banner.
		Time.timeScale = 1;
	}

	void BeHappy ()
	{
		skeleton.AnimationState.SetAnimation (0, hoorayAnim, false);
	}

	private void InitialSkin ()
	{
		skeleton.Clear ();
		skeleton.skeletonDataAsset = Heroes.Instance.GetCurrentHeroSkeletonData ();
		skeleton.initialSkinName = Heroes.Instance.current.GetPreviousSkin ();
		skeleton.Initialize (true);
	}

	private void ChangedSkin ()
	{
		skeleton.Skeleton.SetSkin (Heroes.Instance.current.GetCurrentSkin ());
	}

	private void Idle ()
	{
		skeleton.AnimationState.SetAnimation (0, idleAnim, true);
	}

	private void GoOut ()
	{
		skeletonTransform.DOAnchorPos (Vector2.zero + Vector2.right * GetOffscreenAnimationWidth () + Vector2.down * 65f, entryDuration)
			.SetUpdate (true);
	}

	private void Prepare ()
	{
		skeletonTransform.anchoredPosition = Vector2.zero + Vector2.left * GetOffscreenAnimationWidth () + Vector2.down * 65f;
		levelUpTransform.anchoredPosition = Vector2.zero - Vector2.left * GetOffscreenAnimationWidth () + Vector2.down * 80f;
		skeletonTransform.DOKill ();
		if (callbacksequence != null) {
			callbacksequence.Kill ();
		}
	}

	private float GetOffscreenAnimationWidth ()
	{
		// 600 on TV and 400 otherwise. The same value is used for the start and exit offsets, so
		// the banner clears the wider screen.
		return SingletonBehaviour<TVDetect>.Instance.isTV ? 600 : 400;
	}
}
