/*
 * Drives the hero through scripted input in a built test scene and checks its jump physics, wall
 * sliding, rope swings, camera limits, trajectory arc, meter count and animations. Each test
 * begins with TestScene.Build, then feeds commands through TestScene.Do (slider down, drag and up,
 * button clicks, waits) and reads the result back through the static helpers. Those helpers look
 * the Player up anew on each call, so they follow whichever hero the scene holds. Peak advances
 * single frames with Engine.Frame to catch a jump's highest point, and Liane lays a pooled bonus
 * segment so that a run reaches a rope.
 */
using System;
using UnityEngine;
using Xunit;

public class PlayerTests {
	static Player Hero() => UnityEngine.Object.FindObjectOfType<Player>();
	static float X() => Hero().transform.position.x;
	static float Y() => Hero().transform.position.y;

	// Frames until the hero stands again, keeping its highest point.
	static float Peak(int maxFrames = 120) {
		float peak = Y();
		// The i == 0 term lets the first frame run even though the hero still stands at the moment
		// of release; without it the loop would end at once and return the start height. The loop
		// stops at the first grounded frame or after maxFrames.
		for (int i = 0; i < maxFrames && (i == 0 || !Hero().controller.collisions.below); i++) {
			Engine.Frame();
			peak = Math.Max(peak, Y());
		}
		return peak;
	}

	/// <summary>
	/// Passes when actual lies within tolerance on either side of expected.
	/// </summary>
	static void Near(float expected, float actual, float tolerance = 0.02f) => Assert.InRange(actual, expected - tolerance, expected + tolerance);

	// The levels' bonus segment laid in the hero's way, as a level lays it: its liane hangs at x 6.
	static RopeSwingControl Liane() {
		var segment = ObjectPool.Instance.GetObject("Segments/JungleBonus");
		segment.transform.position = new Vector3(4, 0);
		segment.SetActive(true);
		return segment.GetComponent<JungleBonusSegment>().ropeSwing;
	}

	[Fact]
	public void TheSliderRunsTheHeroAndItsReleaseJumps() {
		TestScene.Build();
		TestScene.Do("wait 0.5");
		Assert.True(Hero().controller.collisions.below);
		Assert.Equal(0.4f, Y(), 3);

		TestScene.Do("down Slider 0.5", "drag Slider 1", "wait 0.5");
		Assert.Equal(1f, Hero().directionalInput.x);
		Assert.Equal(6f, Hero().velocity.x, 1);
		Assert.Equal(0.4f, Y(), 3);
		// The handle eases toward the finger at the slider's end.
		var handle = (RectTransform)GameObject.Find("Handle").transform;
		Assert.InRange(handle.anchoredPosition.x, 60f, 80f);
		float x = X();

		TestScene.Do("up Slider", "wait 0.1");
		Assert.Equal(0f, handle.anchoredPosition.x);
		Assert.True(Hero().jumping);
		Assert.True(X() > x);
		Assert.Equal(0f, Hero().directionalInput.x);
		Assert.True(Y() > 1);
		Assert.Equal(Hero().jumpMoveSpeed, Hero().velocity.x);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AJumpRisesToItsHeightInTheTimeToApexScaledByInput() {
		TestScene.Build();
		var hero = Hero();
		// Gravity and launch speed both derive from the jump height h and the apex time t: g =
		// -2h/t² and v = -g·t = 2h/t. With h 4 and t 0.4, g is -50 and v is 20.
		Assert.Equal(-2 * hero.maxJumpHeight / (hero.timeToJumpApex * hero.timeToJumpApex), hero.gravity, 3);
		Assert.Equal(-hero.gravity * hero.timeToJumpApex, hero.maxJumpVelocity, 3);

		TestScene.Do("wait 0.2", "down Slider 1", "wait 0.05");
		float start = Y(), x = X();
		TestScene.Do("up Slider");
		Near(hero.maxJumpHeight, Peak() - start);
		// A landing at the launch height takes twice the apex time, so the run covers
		// jumpMoveSpeed · 2 · timeToJumpApex. The wider tolerance allows for frame stepping.
		Near(hero.jumpMoveSpeed * 2 * hero.timeToJumpApex, X() - x, 0.15f);
		Assert.False(hero.jumping);

		// Half the steering (to the left): half the launch speed, a quarter of the height.
		TestScene.Do("down Slider 0.25", "wait 0.05", "up Slider");
		// A slider value of 0.25 gives an input of -0.5. Launch speed scales with the input, and
		// height goes with the square of launch speed, so 0.5² gives a quarter of the height.
		Near(hero.maxJumpHeight / 4, Peak() - start);

		// A release inside the dead zone is no jump.
		TestScene.Do("down Slider 0.52", "wait 0.05", "up Slider", "wait 0.1");
		Assert.False(hero.jumping);
		Assert.Equal(start, Y(), 3);
	}

	[Fact]
	public void TheButtonsSteerTheHeroUpAWallAndOffIt() {
		TestScene.Build();
		TestScene.Do("click UseButtons", "click Left", "wait 2.5");
		var hero = Hero();
		Assert.True(hero.controller.collisions.left);
		// Holding Left for 2.5 s carries the hero to the wall, where it stops with its position
		// 0.25 right of x -6.
		Assert.Equal(-6f + 0.25f, X(), 3);

		TestScene.Do("click Jump", "wait 0.6");
		Assert.True(hero.wallSliding);
		Assert.Equal(-hero.wallSlideSpeedMax, hero.velocity.y);
		Assert.Equal(0, hero.velocity.x);

		// Pushing into the wall does not jump off it; steering away does.
		float y = Y();
		// Left is still held, so this jump pushes into the wall. The hero keeps sliding and ends
		// lower than y.
		TestScene.Do("click Jump", "wait 0.05");
		Assert.True(Y() < y);
		// After steering Right, the jump leaves the wall with the wallJumpOff horizontal speed.
		TestScene.Do("click Right", "wait 0.05", "click Jump", "wait 0.05");
		Assert.False(hero.wallSliding);
		Assert.Equal(hero.wallJumpOff.x, hero.velocity.x);
		Assert.True(hero.velocity.y > 0);
		TestScene.Do("wait 1.5");
		Assert.True(hero.controller.collisions.below);
		Assert.True(X() > -3);
	}

	[Fact]
	public void TheHeroCatchesARopeSwingsItAndJumpsOff() {
		TestScene.Build();
		var rope = Liane();
		var hero = Hero();
		TestScene.Do("down Slider 0.5", "drag Slider 1", "wait 0.5", "up Slider", "wait 1");
		Assert.True(hero.gotRope);
		Assert.True(rope.catched);
		Assert.Same(rope, hero.lastRopeGot);
		Assert.True(Vector3.Distance(rope.catchPoint.position, hero.transform.position) < 0.1f);

		// Input while hanging swings the rope's parts.
		TestScene.Do("down Slider 0.25", "wait 0.1");
		// Slider 0.25 is input -0.5, and each part of the rope takes that value as its intensity.
		Assert.All(rope.parts, p => Assert.Equal(-0.5f, p.currentIntensity));

		TestScene.Do("up Slider", "wait 0.1");
		Assert.False(hero.gotRope);
		Assert.False(rope.catched);
		Assert.True(hero.jumping);
		Assert.True(hero.velocity.x < 0);
		// Releasing lets go of the rope, jumps the way of the last input, and returns every part
		// to rest.
		Assert.All(rope.parts, p => Assert.Equal(0f, p.currentIntensity));

		// The rope last caught is not caught again.
		TestScene.Do("wait 2");
		Assert.False(hero.gotRope);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ARopeHeldTooLongDropsTheHero() {
		TestScene.Build();
		var rope = Liane();
		TestScene.Do("down Slider 0.5", "drag Slider 1", "wait 0.5", "up Slider", "wait 1");
		Assert.True(Hero().gotRope);
		TestScene.Do("wait " + rope.ropeTime);
		Assert.False(Hero().gotRope);
		Assert.False(rope.catched);
		// Once the hold lasts ropeTime, the hero drops and the rope's body turns Dynamic.
		Assert.Equal(RigidbodyType2D.Dynamic, rope.body.bodyType);
		TestScene.Do("wait 1");
		Assert.True(Hero().controller.collisions.below);
		Assert.False(Hero().gotRope);
	}

	[Fact]
	public void TheCameraFollowsTheHeroWithinItsLimits() {
		TestScene.Build();
		var cam = UnityEngine.Object.FindObjectOfType<CameraFollow>().transform;
		TestScene.Do("wait 0.5");
		// The hero stands at x 2, but the camera is held at minX.
		Assert.Equal(CamControl.Instance.minX, cam.position.x);
		Assert.Equal(0f, CamControl.Instance.minX);

		TestScene.Do("down Slider 0.5", "drag Slider 1", "wait 1");
		Assert.True(cam.position.x > 2 && cam.position.x < X() + 3);
		float size = cam.GetComponent<Camera>().orthographicSize;
		Assert.True(size > 5 && size <= 7);

		TestScene.Do("wait 2");
		// The hero runs on, while the camera stops at x 10, the limit on that side.
		Assert.Equal(10f, cam.position.x);
	}

	[Fact]
	public void TheArcShowsWhereAReleaseWouldLand() {
		TestScene.Build();
		var arc = UnityEngine.Object.FindObjectOfType<TrajectoryDrawer>();
		var hero = Hero();
		TestScene.Do("wait 0.2");
		Assert.DoesNotContain(arc.points, p => p.gameObject.activeSelf);

		TestScene.Do("down Slider 0.75", "wait 0.05");
		var dots = arc.points.FindAll(p => p.gameObject.activeSelf);
		Assert.NotEmpty(dots);
		foreach (var dot in dots) {
			// Each dot lies on the jump's parabola from the hero, at input 0.5.
			Vector3 d = dot.transform.position - hero.transform.position;
			// Slider 0.75 is input 0.5, which halves both launch speeds. The dot's time is its
			// horizontal offset over the horizontal speed, and its height is v·t + ½·g·t². With
			// jumpMoveSpeed 8, a dot 2 units ahead gives t 0.5.
			float t = d.x / (hero.jumpMoveSpeed * 0.5f);
			Assert.Equal(hero.maxJumpVelocity * 0.5f * t + 0.5f * hero.gravity * t * t, d.y, 3);
		}
	}

	[Fact]
	public void MetersRunCountOnlyGroundedGains() {
		TestScene.Build();
		// Meters count from the level's respawn point.
		float from = Chunks.Instance.currentLevel.respawnPointLocation.x;
		TestScene.Do("down Slider 0.5", "drag Slider 0.7", "wait 1.5");
		float meters = Levels.Instance.metersRanInThisLevel;
		Assert.True(meters > 0);
		// While grounded, meters equal the hero's distance from the respawn point.
		Assert.Equal(X() - from, meters, 1);
		TestScene.Do("up Slider", "wait 0.1");
		Assert.True(Hero().jumping);
		// The jump adds no meters; they catch up to the hero's x once it lands.
		Assert.Equal(meters, Levels.Instance.metersRanInThisLevel, 3);
		TestScene.Do("wait 0.5");
		Assert.False(Hero().jumping);
		Assert.Equal(X() - from, Levels.Instance.metersRanInThisLevel, 1);
	}

	[Fact]
	public void AStompBouncesTheHeroInTheAir() {
		TestScene.Build();
		var hero = Hero();
		TestScene.Do("wait 0.2", "down Slider 1", "wait 0.05", "up Slider", "wait 0.5");
		Assert.True(hero.velocity.y < 0);
		// A plain jump press in mid-air changes nothing, but the stomp form sets the vertical
		// speed to maxJumpVelocity.
		hero.OnJumpInputDown(false);
		Assert.True(hero.velocity.y < 0);
		hero.OnJumpInputDown(true);
		Assert.Equal(hero.maxJumpVelocity, hero.velocity.y);
	}

	[Fact]
	public void AHeroBackFromDeathTakesInputAgain() {
		TestScene.Build();
		var control = PlayerControl.Instance;
		// Input stays off while the hero is disabled, and comes back when its object is activated
		// again.
		control.inputEnabled = false;
		control.DisableHero();
		TestScene.Do("wait 0.1");
		Assert.False(control.inputEnabled);
		control.playerMover.gameObject.SetActive(true);
		TestScene.Do("wait 0.1");
		Assert.True(control.inputEnabled);
		Assert.Same(control.playerMover.controller, control.playerController);
	}

	[Fact]
	public void TheHerosAnimationFollowsWhatItDoes() {
		TestScene.Build();
		var spine = UnityEngine.Object.FindObjectOfType<HeroSpineAnimator>();
		var dust = UnityEngine.Object.FindObjectOfType<HeroDustParticles>().particles;
		Liane();
		TestScene.Do("wait 0.2");
		Assert.Equal(spine.idle, spine.currentAnimation);
		Assert.False(dust.isPlaying);

		TestScene.Do("click UseButtons", "wait 0.5");
		Assert.Equal(spine.fast_run, spine.currentAnimation);
		Assert.True(dust.isPlaying);

		// A jump at full steering is short against the clip, so a somersault follows.
		TestScene.Do("click Jump", "wait 0.1");
		Assert.Equal(spine.jump, spine.currentAnimation);
		Assert.False(dust.isPlaying);
		TestScene.Do("wait 0.1");
		Assert.Equal(spine.somersault, spine.currentAnimation);

		// The jump ends on the rope.
		TestScene.Do("wait 0.3");
		Assert.True(Hero().gotRope);
		Assert.Equal(spine.swinging, spine.currentAnimation);
		Assert.Empty(Debug.errors);
	}
}
