// The scene's objects for issue 6 (blank art): ground and a wall on the Ground layer, the hero standing on it,
// its controls (the slider, and the left/right/jump buttons that UseButtons swaps in), the camera
// with its limits and the jump arc. HeroState is the host's picture of the hero (where it is, what it does).
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class PlayerScene {
	public static void Build() {
		var root = Scene.Add("Platformer", null).transform;
		int ground = LayerMask.NameToLayer("Ground");
		// Left of the start, out of the level's way.
		Box("Floor", root, new Vector2(3, -0.5f), new Vector2(26, 1), ground);
		Box("Wall", root, new Vector2(-6.5f, 3), new Vector2(1, 6), ground);

		var hero = Scene.Add("Hero", root, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(Controller2D), typeof(Player), typeof(PlayerMetersUpdater));
		hero.tag = "Player";
		hero.transform.position = new Vector3(0, 0.5f);
		hero.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.8f);
		hero.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		var controller = hero.GetComponent<Controller2D>();
		controller.collisionMask = 1 << ground;
		var player = hero.GetComponent<Player>();
		// The hero's look: its animation follows its state, a trail grows in jumps, dust flies on the ground.
		var spine = Scene.Add("HeroSpine", hero.transform, typeof(SkeletonAnimation), typeof(HeroSpineAnimator)).GetComponent<HeroSpineAnimator>();
		spine.skeleton = spine.GetComponent<SkeletonAnimation>();
		spine.idle = "idle"; spine.run = "run"; spine.fast_run = "fast_run"; spine.jump = "jump"; spine.somersault = "somersault";
		spine.slowingDown = "slowing_down"; spine.landing = "landing"; spine.skewSlide = "skew_slide"; spine.wallClimb = "wall_climb"; spine.swinging = "swinging";
		var look = hero.AddComponent<HeroSpineAnimationControl>();
		look.playerController = controller;
		look.playerMover = player;
		look.spineAnimator = spine;
		var trail = Scene.Add("HeroTrail", hero.transform, typeof(TrailRenderer), typeof(HeroTrail)).GetComponent<HeroTrail>();
		trail.trail = trail.GetComponent<TrailRenderer>();
		trail.player = player;
		var dust = Scene.Add("HeroDust", hero.transform, typeof(ParticleSystem), typeof(HeroDustParticles)).GetComponent<HeroDustParticles>();
		dust.particles = dust.GetComponent<ParticleSystem>();
		dust.heroMovement = controller;

		var control = Scene.Add("PlayerControl", root, typeof(PlayerControl)).GetComponent<PlayerControl>();
		control.deadZone = 0.1f;
		var meters = hero.GetComponent<PlayerMetersUpdater>();
		meters.playerMover = player;
		meters.playerControl = control;

		// The slider: x 0..1 across it is -1..1 of steering; the handle follows it.
		var controls = Scene.Add("Controls", root, typeof(RectTransform), typeof(CanvasGroup));
		var group = controls.GetComponent<CanvasGroup>();
		control.inputCanvasGroup = group;
		var slider = Scene.Add("Slider", controls.transform, typeof(RectTransform), typeof(PlayerControlTouchHandler), typeof(PlayerControlCanvasGroupInteraction));
		var handle = Scene.Add("Handle", slider.transform, typeof(RectTransform), typeof(PlayerControlHandleMover));
		var touch = slider.GetComponent<PlayerControlTouchHandler>();
		touch.rectTransform = (RectTransform)slider.transform;
		touch.rectTransform.sizeDelta = new Vector2(160, 40);
		touch.handleRect = (RectTransform)handle.transform;
		touch.canvasGroup = group;
		Interaction(slider, touch, group);
		var mover = handle.GetComponent<PlayerControlHandleMover>();
		mover.maxChangeSpeed = 10;
		mover.minChangeSpeed = 2;
		mover.maxX = 80;
		mover.touchHandler = touch;
		mover.handledRect = touch.handleRect;

		// The other controls: steer left or right, jump on a button.
		var alt = Scene.Add("AltControls", controls.transform, typeof(PlayerControlAltTouchHandler), typeof(PlayerControlCanvasGroupInteraction));
		var buttons = alt.GetComponent<PlayerControlAltTouchHandler>();
		Interaction(alt, buttons, group);
		Scene.Button("Left", alt.transform, buttons.GoingLeft);
		Scene.Button("Right", alt.transform, buttons.GoingRight);
		Scene.Button("Jump", alt.transform, buttons.Jumpo);
		alt.SetActive(false);
		Scene.Button("UseButtons", controls.transform, () => { slider.SetActive(false); alt.SetActive(true); });
		Scene.Button("UseSlider", controls.transform, () => { alt.SetActive(false); slider.SetActive(true); });

		// The jump arc: dots along where a release would send the hero.
		var trajectory = Scene.Add("Trajectory", root, typeof(TrajectoryDrawer)).GetComponent<TrajectoryDrawer>();
		trajectory.player = player;
		trajectory.controller = controller;
		trajectory.animTime = 0.5f;
		trajectory.points = new List<TrajectoryPoint>();
		for (int i = 0; i < 8; i++)
			trajectory.points.Add(Scene.Add("TrajectoryPoint" + i, trajectory.transform, typeof(SpriteRenderer), typeof(TrajectoryPoint)).GetComponent<TrajectoryPoint>());
		control.trajectory = trajectory.gameObject;

		// The camera follows the hero between the limit points.
		var limits = Scene.Add("CamControl", root, typeof(CamControl));
		Scene.Add("CameraMinPoint", limits.transform, typeof(CameraMinPoint)).transform.position = new Vector3(0, 0);
		Scene.Add("CameraMaxPoint", limits.transform, typeof(CameraMaxPoint)).transform.position = new Vector3(10, 0);
		var cam = Scene.Add("Main Camera", root, typeof(Camera), typeof(CameraFollow));
		cam.tag = "MainCamera";
		// Where it settles on the standing hero: the focus area's centre plus the offset, in front of the scene.
		cam.transform.position = new Vector3(0, 2.5f, -10);
		var follow = cam.GetComponent<CameraFollow>();
		follow.cam = cam.GetComponent<Camera>();
		follow.target = controller;
		follow.player = player;
		follow.focusAreaSize = new Vector2(2, 3);
		follow.verticalOffset = 1;
		follow.lookAheadDstX = 3;
		follow.lookSmoothTimeX = 0.5f;
		follow.verticalSmoothTime = 0.2f;
		follow.scaleFactor = 0.3f;
		follow.maxCamSize = 7;

		var state = Scene.Add("HeroState", root, typeof(Text), typeof(HeroState)).GetComponent<HeroState>();
		state.player = player;
		state.arc = trajectory;
		state.cam = follow.cam;
	}

	static void Box(string name, Transform parent, Vector2 centre, Vector2 size, int layer) {
		var go = Scene.Add(name, parent, typeof(BoxCollider2D));
		go.layer = layer;
		go.transform.position = centre;
		go.GetComponent<BoxCollider2D>().size = size;
	}

	static void Interaction(GameObject go, Behaviour handler, CanvasGroup group) {
		var interaction = go.GetComponent<PlayerControlCanvasGroupInteraction>();
		interaction.playerControl = handler;
		interaction.group = group;
	}

	// The host's picture of the hero: its place, what it does, where the camera looks and how many arc dots show.
	public class HeroState : MonoBehaviour {
		public Player player;
		public TrajectoryDrawer arc;
		public Camera cam;

		void LateUpdate() {
			var c = player.controller.collisions;
			string doing = player.gotRope ? "on rope" : player.wallSliding ? "wall sliding" : c.below ? "on ground" : player.jumping ? "jumping" : "falling";
			GetComponent<Text>().text = string.Format(System.Globalization.CultureInfo.InvariantCulture,
				"x {0:F2} y {1:F2} {2}, speed {3:F2}, camera x {4:F2}, arc {5} dots", player.transform.position.x, player.transform.position.y,
				doing, player.velocity.magnitude, cam.transform.position.x, arc.points.FindAll(p => p.gameObject.activeSelf).Count);
		}
	}
}
