using UnityEngine;
using Spine.Unity;

public class HeroSpineAnimator : MonoBehaviour
{
    // Animation names
	[SpineAnimation]
	public string idle;
	[SpineAnimation]
	public string run;
	[SpineAnimation]
	public string fast_run;
	[SpineAnimation]
	public string jump;
	[SpineAnimation]
	public string somersault;
	[SpineAnimation]
	public string slowingDown;
	[SpineAnimation]
	public string landing;
	[SpineAnimation]
	public string skewSlide;
	[SpineAnimation]
	public string wallClimb;
	[SpineAnimation]
	public string swinging;

	public SoundClip somersaultSfx;

	public string currentAnimation;

	[Header ("Links")]
	private Spine.AnimationState animationState;
	public Spine.Unity.SkeletonAnimation skeleton;
	public Command playFootstepCommand;

	int direction = 0;
	bool started = false;
	float somerScale;
	int levelBuff;
	int jumpCounter;

    // Displacement, for showing that the character is more 'grounded', thus not appear 'floating' when hitting the ground when running
	float skewDisplacement = -0.44f;
	float normalDisplacement = -0.35f;

	#region animationSetup

	public void Idle ()
    {
		if (currentAnimation == idle)
        {
			return;
		}
		// Idle can run before UpdateSkin, so it alone guards against a missing animation state.
		// The other methods assume a state exists.
		if (animationState == null)
        {
			return;
		}
		animationState.TimeScale = 1f;
		animationState.SetAnimation (0, idle, true);
		currentAnimation = idle;

		AdjustPositionToAnimation ();

		// Switching animation cancels a pending StartSomersault invoke.
		CancelInvoke ();
	}

	public void Run (float speed)
    {
		// Above 0.8 the fast run plays at the raw speed. Below, speed is rescaled, for example 0.4
		// becomes 0.5, with a floor of 0.4.
		if (speed > 0.8f)
        {
			SetRunAnim (fast_run, speed);
		} else {
			float speedSkel = speed / 0.8f;
			if (speedSkel < 0.4f)
            {
				speedSkel = 0.4f;
			}
			SetRunAnim (run, speedSkel);
		}
	}

	void SetRunAnim (string animName, float speed)
    {
		if (currentAnimation != animName)
        {
			animationState.SetAnimation (0, animName, true);
			currentAnimation = animName;
			AdjustPositionToAnimation ();

			CancelInvoke ();
		}
		// TimeScale is written only when the value changes.
		if (animationState.TimeScale != speed)
        {
			animationState.TimeScale = speed;
		}
	}

    // Animation timings are derived from the art
	public void Jump (float scale)
    {
		//scale = anim length/calculated time
		if (currentAnimation == jump || currentAnimation == somersault)
        {
			return;
		}
		// The jump voice plays when the counter reaches zero, then waits 1 to 3 more jumps.
		jumpCounter--;
		if (jumpCounter <= 0)
        {
			ResetCounter ();
			Sounds.Instance.Play (Heroes.Instance.current.jumpVoice, transform.position);
		}
		somerScale = scale;

		animationState.TimeScale = 1f;
		animationState.SetAnimation (0, jump, false);

		currentAnimation = jump;
		AdjustPositionToAnimation ();

		CancelInvoke ();
		// Short jump times relative to the animation (scale < 0.6) add a somersault 0.133 seconds
		// in.
		if (scale < 0.6f) {
			Invoke ("StartSomersault", 0.133f);
		}
	}

	public void SlowingDown (float duration)
    {
		if (currentAnimation == slowingDown)
        {
			return;
		}
		// The track time scale is set so the clip plays over the duration, for example 0.5/0.3 ≈
		// 1.67.
		animationState.SetAnimation (0, slowingDown, false).TimeScale = 0.5f / duration;
		currentAnimation = slowingDown;
		AdjustPositionToAnimation ();

		CancelInvoke ();
	}

	public void SkewSlide ()
    {
		if (currentAnimation == skewSlide) {
			return;
		}
		currentAnimation = skewSlide;

		AdjustPositionToAnimation ();

		animationState.SetAnimation (0, skewSlide, true);
		animationState.TimeScale = 1f;

		CancelInvoke ();
	}

	public void WallClimb ()
    {
		if (currentAnimation == wallClimb)
        {
			return;
		}

		currentAnimation = wallClimb;

		AdjustPositionToAnimation ();

		animationState.SetAnimation (0, wallClimb, true);
		animationState.TimeScale = 1f;

		CancelInvoke ();
	}

	public void Swing()
	{
		if (currentAnimation == swinging)
			return;
		
		currentAnimation = swinging;

		animationState.SetAnimation (0, swinging, true);
		animationState.TimeScale = 1f;

		CancelInvoke ();
	}

	public void SetDirection(int x)
	{
		direction = x;
        // The skeleton is flipped when facing right (x > 0)
		skeleton.skeleton.FlipX = (x > 0);
	}
    
    // Initial setting / Setup of animation
	void OnEnable()
	{
		// OnEnable reloads only after Start has run once, so the skin is not initialized twice on
		// first activation.
		if (started)
			UpdateSkin ();
	}

	void Start()
	{
		if (!started) {
			started = true;
			UpdateSkin ();
		}
	}

    // Reload the skeleton and skin for the current Hero and remember its level
	void UpdateSkin()
	{
		// The current level is recorded so Update can detect a level-up.
		levelBuff = Heroes.Instance.current.GetHeroLevel ();

        // Get the dataset to store all animations

		skeleton.skeletonDataAsset = Heroes.Instance.GetCurrentHeroSkeletonData ();

        // Set the skin (overlayed collection of images)
		skeleton.initialSkinName = Heroes.Instance.current.GetCurrentSkin ();

        // Apply the two variables above by calling Initialize()
		skeleton.Initialize (true);
		animationState = skeleton.state;
		SetDirection (direction);

        // Initial timescale is 1 since nothing has been scaled yet
		animationState.TimeScale = 1;
        
        // Listen for animation events to play footsteps
		skeleton.state.Event += HandleFootstep;

        // No animation playing at this point in time since the animations above haven't been played yet
		currentAnimation = string.Empty;
	}

	void StartSomersault()
	{
		currentAnimation = somersault;
		animationState.SetAnimation (0, somersault, true);

		animationState.TimeScale = 1f;

		Sounds.Instance.Play (somersaultSfx, transform.position);
	}

	void AdjustPositionToAnimation()
    {
		if (currentAnimation == skewSlide)
        {
			transform.localPosition = new Vector3 (0f, skewDisplacement, 0f);
        }
        else
        {
			transform.localPosition = new Vector3(0f, normalDisplacement, 0f);
		}
	}

	void HandleFootstep(Spine.TrackEntry entry, Spine.Event e)
	{
        // Play a footstep sound on the animation's footstep event while grounded
		if (e.Data.Name == "footstep" && SingletonBehaviour<PlayerControl>.Instance.IsPlayerGrounded())
			Sounds.Instance.Play (Chunks.Instance.currentLevel.footstep, transform.position + Vector3.down * 0.35f);
	}

	void Update()
	{
        // Reload the skin when the Hero levels up
		if (levelBuff < Heroes.Instance.current.GetHeroLevel() && AchievementsInGameUpdate.Instance.canLevelUp)
		{
			UpdateSkin();
		}
	}

	void ResetCounter()
	{
        // Play the jump voice again after 1 to 3 jumps
		jumpCounter = Random.Range(1, 4);
	}


	#endregion

}
