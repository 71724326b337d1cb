// The scene's objects for issue 10 (blank art): Movies with one PlayMakerFSM a movie, each holding its
// "Start Movie" actions; the helicopter with its attach and ground points; the hero's movie control with the
// switch on the hero and the paths of its walks (the cave mouth at the level start, the exit cave, the
// helicopter); the camera bars (Caseton); the pause button; Tutorials with its view in the PLATFORMER part
// (TutorialCover, TutorialHand, TutorialText). HeliLand and HeliTakeoff start the two helicopter movies
// that no script starts.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using UnityEngine.UI;

public static class MoviesScene {
	public static void Build() {
		var root = Scene.Add("MoviesArea", null).transform;
		var hero = Object.FindObjectOfType<Player>();
		Vector3 start = hero.transform.position;

		var control = Scene.Add("HeroMovieControl", root, typeof(HeroMovieControl)).GetComponent<HeroMovieControl>();
		control.playerControl = Object.FindObjectOfType<PlayerControl>();
		control.controlSwitch = hero.gameObject.AddComponent<HeroMovieControlSwitch>();
		control.controlSwitch.controller = hero.GetComponent<Controller2D>();
		control.controlSwitch.player = hero;
		control.controlSwitch.spineAnimControl = hero.GetComponentInChildren<HeroSpineAnimationControl>();
		control.controlSwitch.dustParticles = hero.GetComponentInChildren<HeroDustParticles>();
		control.controlSwitch.fallKillDetect = hero.GetComponentInChildren<HeroFallKill>();
		// The hero walks out of the cave to where it starts, into the exit cave past the level's end, and to the
		// helicopter on its ground point, then jumps in (the jump lands on the path's third point).
		Path(HeroMovieActions.CAVE_WALK_IN, root, start + Vector3.left * 4, start);
		Path(HeroMovieActions.WALK_TO_CAVE, root, new Vector3(LevelEnd, start.y), new Vector3(LevelEnd + 4, start.y));
		Vector3 ground = start + Vector3.right * 10;
		Path(HeroMovieActions.HELICOPTER_WALK_TO, root, start, ground + Vector3.left * 2);
		Path(HeroMovieActions.HELICOPTER_JUMP, root, ground + Vector3.left * 2, ground + Vector3.left, ground);

		var movies = Scene.Add("Movies", root, typeof(Movies)).GetComponent<Movies>();
		movies.playerOriginalAttach = hero.transform.parent;
		movies.camFollow = Object.FindObjectOfType<CameraFollow>();
		movies.showGo = ViewsScene.Part(ViewNames.PLATFORMER).GetComponentInChildren<GoInfo>(true);
		movies.showPause = Scene.Add("PauseButton", ViewsScene.Part(ViewNames.PLATFORMER));
		movies.showPause.SetActive(false);

		var heli = Scene.Add("Helicopter", root, typeof(HelicopterEnabler)).GetComponent<HelicopterEnabler>();
		heli.helicopter = Scene.Add("HelicopterBody", heli.transform);
		heli.helicopterAttachPoint = Scene.Add("AttachPoint", heli.helicopter.transform).transform;
		heli.helicopterAttachPoint.localPosition = Vector3.down;
		heli.helicopterGoundPoint = Scene.Add("HeliGround", heli.transform).transform;
		heli.helicopterGoundPoint.position = ground;
		heli.helicopter.SetActive(false);
		movies.helicopterControl = heli;

		movies.caseton = Scene.Add("Caseton", root, typeof(CameraCaseton)).GetComponent<CameraCaseton>();
		movies.caseton.casetonObject = Scene.Add("Bars", movies.caseton.transform);
		movies.caseton.transforms = new List<RectTransform>();
		movies.caseton.initSizes = new List<Vector2>();
		foreach (var bar in new[] { "TopBar", "BottomBar" }) {
			var rect = (RectTransform)Scene.Add(bar, movies.caseton.casetonObject.transform, typeof(RectTransform)).transform;
			rect.sizeDelta = new Vector2(1920, 0);
			movies.caseton.transforms.Add(rect);
		}
		movies.caseton.casetonObject.SetActive(false);

		// The level starts: control to the movie, the bars open, the hero walks out of the cave, then "go", the
		// pause button and control back to the player (releasing the hurry-uppers).
		movies.levelCaveMovie = Movie("LevelCaveMovie", movies.transform,
			ToMovie(true),
			new CameraFadePlayMakerAction { fadeDuration = 0.5f, doFadeIn = true },
			new HeroMoviePrepare { forAction = HeroMovieActions.CAVE_WALK_IN },
			new HeroMoviePlayMakerAction { action = HeroMovieActions.CAVE_WALK_IN },
			new MovieRoutinesAction { gogo = MovieRoutineAction.START, pause = MovieRoutineAction.START },
			ToMovie(false));
		// The level ends: the camera stays, the hero walks into the exit cave, the bars close, the next level view.
		movies.nextLevelMovie = Movie("NextLevelMovie", movies.transform,
			ToMovie(true),
			new MovieRoutinesAction { gogo = MovieRoutineAction.STOP, pause = MovieRoutineAction.STOP },
			Cam(true),
			new HeroMoviePlayMakerAction { action = HeroMovieActions.WALK_TO_CAVE },
			new CameraFadePlayMakerAction { fadeDuration = 0.5f, doFadeIn = false },
			Cam(false),
			new NextLevelPlayMakerAction());
		// After a continue: the hero hangs from the helicopter coming down over the ground point, drops, falls
		// under the player's control and lands; the helicopter leaves.
		movies.helicopterDropoffMovie = Movie("HelicopterDropoffMovie", movies.transform,
			new ShowContinueInterfacePlayMakerAction { doShow = false },
			ToMovie(true),
			Cam(true),
			new CameraSetToHeliGroundPlayMakerAction(),
			Attach(true),
			new HelicopterPlayMakerAction { action = HelicopterActionNames.DESCEND },
			Attach(false),
			ToMovie(false),
			new WaitForGroundedAction(),
			new HelicopterPlayMakerAction { action = HelicopterActionNames.UP },
			Cam(false),
			new MovieRoutinesAction { gogo = MovieRoutineAction.START, pause = MovieRoutineAction.START });
		// The helicopter lands on its ground point; the hero walks to it and jumps in; the rotor keeps on.
		movies.helicopterLandMovie = Movie("HelicopterLandMovie", movies.transform,
			ToMovie(true),
			new ShowGoPlayMakerAction(),
			new MovieRoutinesAction { pause = MovieRoutineAction.STOP },
			Cam(true),
			new CameraSetToHeliGroundPlayMakerAction(),
			new HelicopterPlayMakerAction { action = HelicopterActionNames.LAND },
			new HeroMoviePrepare { forAction = HeroMovieActions.HELICOPTER_WALK_TO },
			new HeroMoviePlayMakerAction { action = HeroMovieActions.HELICOPTER_WALK_TO },
			new HeroMoviePlayMakerAction { action = HeroMovieActions.HELICOPTER_JUMP },
			Attach(true),
			new HelicopterSoundAction());
		// It takes off with the hero, the bars close, the hero is let go and the next level view opens.
		movies.helicopterTakeoffMovie = Movie("HelicopterTakeoffMovie", movies.transform,
			new HelicopterPlayMakerAction { action = HelicopterActionNames.TAKEOFF },
			new CameraFadePlayMakerAction { fadeDuration = 0.5f, doFadeIn = false },
			Attach(false),
			Cam(false),
			new SwitchScreenPlayMakerAction { toView = ViewNames.NEXT_LEVEL });
		Button("HeliLand", root, movies.PlayStartLevelHeliLand);
		Button("HeliTakeoff", root, movies.PlayHeliTakeoff);

		var tutorials = Scene.Add("Tutorials", root, typeof(Tutorials)).GetComponent<Tutorials>();
		tutorials.maxTutorials = 3;
		var view = Scene.Add("TutorialView", ViewsScene.Part(ViewNames.PLATFORMER), typeof(TutorialView)).GetComponent<TutorialView>();
		tutorials.view = view;
		view.walkingTutorialDelay = 2;
		view.sliderHandler = Object.FindObjectOfType<PlayerControlTouchHandler>();
		view.cover = Scene.Add("TutorialCover", view.transform, typeof(Image)).GetComponent<Image>();
		view.skeletonAnimation = Scene.Add("TutorialHand", view.transform, typeof(TutorialSkeletonAnimation)).GetComponent<TutorialSkeletonAnimation>();
		view.skeletonAnimation.animations = new[] { "jump", "walk", "wall_jump", "slide", "enemy_kill" };
		view.textObject = (RectTransform)Scene.Add("TutorialText", view.transform, typeof(RectTransform), typeof(Text)).transform;
		view.tutorialText = view.textObject.GetComponent<Text>();
		view.tutorialTranslations = new List<TranslableString>();
		foreach (var text in new[] { "TAP TO JUMP", "SLIDE TO WALK", "JUMP AGAIN ON A WALL", "HOLD DOWN TO SLIDE", "JUMP ON ENEMIES" })
			view.tutorialTranslations.Add(new TranslableString { value = text });
	}

	// Where the level's last chunk ends; the exit cave lies past it.
	static float LevelEnd => 0;

	static PlayMakerFSM Movie(string name, Transform parent, params FsmStateAction[] actions) {
		var fsm = Scene.Add(name, parent, typeof(PlayMakerFSM)).GetComponent<PlayMakerFSM>();
		foreach (var action in actions) fsm.AddAction("Start Movie", action);
		return fsm;
	}

	static FsmStateAction ToMovie(bool toMovie) => new PlayerControlToMoviePlayMakerAction { toMovie = toMovie, supressHurryUppers = toMovie };
	static FsmStateAction Cam(bool detach) => new CameraDetachFromHeroPlayMakerAction { doDetach = detach };
	static FsmStateAction Attach(bool attach) => new AttachPlayerToHelicopterPlayMakerAction { doAttach = attach };

	static void Path(HeroMovieActions action, Transform parent, params Vector3[] points) {
		var setter = Scene.Add(action.ToString(), parent, typeof(HeroMovieActionPathSetter)).GetComponent<HeroMovieActionPathSetter>();
		setter.forAction = action;
		setter.path = new List<Transform>();
		foreach (var point in points) {
			var t = Scene.Add("Point", setter.transform).transform;
			// The setter lifts each point by the sprite's foot offset.
			t.position = point + Vector3.down * 0.35f;
			setter.path.Add(t);
		}
	}

	static void Button(string name, Transform parent, UnityEngine.Events.UnityAction onClick) =>
		Scene.Add(name, parent, typeof(Button)).GetComponent<Button>().onClick.AddListener(onClick);
}
