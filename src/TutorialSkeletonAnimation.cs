using Spine.Unity;
using UnityEngine;

/// <summary>
/// The tutorial's animated hand. It plays while Time.timeScale is 0, so it advances on unscaled time.
/// </summary>
public class TutorialSkeletonAnimation : SkeletonAnimation
{
	// One looping animation per tutorial, in TutorialNames order.
	[SpineAnimation]
	public string[] animations;

	public void Play(TutorialNames tutorial)
	{
		state.SetAnimation (0, animations [(int)tutorial], true);
	}

	public override void Update()
	{
		state.Update (Time.unscaledDeltaTime);
	}
}
