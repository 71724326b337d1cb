// The scene's objects for issue 10 (blank art): Movies with one PlayMakerFSM a movie, each holding its
// "Start Movie" actions (the level's start movies, which begin once the level is built, drop its relics); the
// helicopter (its attach point, its ground point at the respawn point); the hero's movie control with the switch
// on the hero; the walks' paths and the entrance portal at the level start (LevelStart), the exit portal and the
// walk into it in the level's end segment; the portal prefab; the camera bars (Caseton); Tutorials with its view
// in the PLATFORMER part (TutorialCover, TutorialHand, TutorialText). A corridor starts the helicopter's landing,
// which sends its take-off on.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using UnityEngine.UI;

public static class MoviesScene {
	public const string PortalPrefab = "Movies/Portal";

	public static void Build() {
		var root = Scene.Add("MoviesArea", null).transform;
		var hero = Object.FindObjectOfType<Player>();

		var control = Scene.Add("HeroMovieControl", root, typeof(HeroMovieControl)).GetComponent<HeroMovieControl>();
		control.playerControl = Object.FindObjectOfType<PlayerControl>();
		control.controlSwitch = hero.gameObject.AddComponent<HeroMovieControlSwitch>();
		control.controlSwitch.controller = hero.GetComponent<Controller2D>();
		control.controlSwitch.player = hero;
		control.controlSwitch.spineAnimControl = hero.GetComponentInChildren<HeroSpineAnimationControl>();
		control.controlSwitch.dustParticles = hero.GetComponentInChildren<HeroDustParticles>();
		control.controlSwitch.fallKillDetect = hero.GetComponentInChildren<HeroFallKill>();
		// The hero walks out of the cave mouth (the entrance portal) before the level's start (the first chunk
		// begins at x 0) to the respawn point; it walks to the helicopter landed there and jumps in (on the path's
		// third point). The exit cave (the exit portal) and the walk into it lie in the level's end segment, past
		// its LevelTrigger.
		var levelStart = Scene.Add("LevelStart", root).transform;
		Path(HeroMovieActions.CAVE_WALK_IN, levelStart, new Vector3(-2, 0), new Vector3(2, 0));
		Path(HeroMovieActions.HELICOPTER_WALK_TO, levelStart, new Vector3(-4, 0), Vector3.zero);
		Path(HeroMovieActions.HELICOPTER_JUMP, levelStart, Vector3.zero, new Vector3(1, 0), new Vector3(2, 0));
		var portal = new GameObject("Portal", typeof(PortalPath));
		portal.GetComponent<PortalPath>().forAction = HeroMovieActions.ENTER_PORTAL;
		portal.GetComponent<PortalPath>().path = new List<Transform> { Point(portal.transform, new Vector3(-1, 0)), Point(portal.transform, new Vector3(1, 0)) };
		portal.SetActive(false);
		Resources.Register(PortalPrefab, portal);
		var chunks = Object.FindObjectOfType<Chunks>();
		foreach (var level in chunks.levels) level.portalName = PortalPrefab;
		chunks.levelCorridor.portalName = PortalPrefab;
		Portal("EntrancePortal", levelStart, new Vector3(-2, 0), true);
		var levelEnd = Resources.Load<GameObject>("Segments/LevelEnd").transform;
		Path(HeroMovieActions.WALK_TO_CAVE, levelEnd, new Vector3(8, 0), new Vector3(11, 0));
		Portal("ExitPortal", levelEnd, new Vector3(11, 0), false);

		var movies = Scene.Add("Movies", root, typeof(Movies)).GetComponent<Movies>();
		movies.playerOriginalAttach = hero.transform.parent;
		movies.camFollow = Object.FindObjectOfType<CameraFollow>();
		movies.showGo = ViewsScene.Part(ViewNames.PLATFORMER).GetComponentInChildren<GoInfo>(true);
		// The views' pause button, shown once a movie gives the run to the player.
		movies.showPause = ViewsScene.Part(ViewNames.PLATFORMER).Find("PauseButton").gameObject;
		movies.showPause.SetActive(false);
		// The pause is off once the run's view is left (a game over, a forfeit, the next level).
		Scene.Add("PauseOff", ViewsScene.Part(ViewNames.PLATFORMER), typeof(Shown)).GetComponent<Shown>().hidden = () => movies.ShowPause(false);

		var heli = Scene.Add("Helicopter", root, typeof(HelicopterEnabler)).GetComponent<HelicopterEnabler>();
		heli.helicopter = Scene.Add("HelicopterBody", heli.transform);
		heli.helicopterAttachPoint = Scene.Add("AttachPoint", heli.helicopter.transform).transform;
		heli.helicopterGoundPoint = Scene.Add("HeliGround", heli.transform).transform;
		heli.helicopterGoundPoint.position = new Vector3(2, 0);
		// It waits in the sky, active, so the hero it carries stays active.
		heli.helicopter.transform.position = new Vector3(2, heli.skyHeight);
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

		// The level starts: control to the movie and the pause hidden, the bars open, the hero walks out of the cave,
		// then "go", the pause button and control back to the player (releasing the hurry-uppers).
		var dropRelics = new CommandAction { command = Object.FindObjectOfType<DropRelicsCommand>() };
		movies.levelCaveMovie = Movie("LevelCaveMovie", movies.transform,
			dropRelics,
			ToMovie(true),
			new MovieRoutinesAction { pause = MovieRoutineAction.STOP },
			new CameraFadePlayMakerAction { fadeDuration = 0.5f, doFadeIn = true },
			new HeroMoviePrepare { forAction = HeroMovieActions.CAVE_WALK_IN },
			new HeroMoviePlayMakerAction { action = HeroMovieActions.CAVE_WALK_IN },
			new MovieRoutinesAction { gogo = MovieRoutineAction.START, pause = MovieRoutineAction.START },
			ToMovie(false));
		// The level ends: the chaser leaves, the camera stays, the hero walks into the exit cave, the bars close, the
		// next level view.
		var chaserOff = Scene.Add("ChaserOffAtLevelEnd", root, typeof(ChaserActivator)).GetComponent<ChaserActivator>();
		movies.nextLevelMovie = Movie("NextLevelMovie", movies.transform,
			ToMovie(true),
			new CommandAction { command = chaserOff },
			new MovieRoutinesAction { gogo = MovieRoutineAction.STOP, pause = MovieRoutineAction.STOP },
			Cam(true),
			new HeroMoviePlayMakerAction { action = HeroMovieActions.WALK_TO_CAVE },
			new CameraFadePlayMakerAction { fadeDuration = 0.5f, doFadeIn = false },
			Cam(false),
			new NextLevelPlayMakerAction());
		// After a continue: the pause hidden, the hero hangs from the helicopter coming down over the ground point,
		// drops, falls under the player's control and lands; the camera follows again, go and the pause show, and
		// the helicopter leaves as the run goes on.
		movies.helicopterDropoffMovie = Movie("HelicopterDropoffMovie", movies.transform,
			dropRelics,
			new ShowContinueInterfacePlayMakerAction { doShow = false },
			ToMovie(true),
			new MovieRoutinesAction { pause = MovieRoutineAction.STOP },
			Cam(true),
			new CameraSetToHeliGroundPlayMakerAction(),
			Attach(true),
			new HelicopterPlayMakerAction { action = HelicopterActionNames.DESCEND },
			Attach(false),
			ToMovie(false),
			new WaitForGroundedAction(),
			Cam(false),
			new MovieRoutinesAction { gogo = MovieRoutineAction.START, pause = MovieRoutineAction.START },
			new HelicopterPlayMakerAction { action = HelicopterActionNames.UP });
		// A corridor starts: the bars open, the helicopter lands on its ground point, the hero walks to it and jumps
		// in; the take-off is sent on while the rotor keeps on.
		var takeOff = new SendEvent { sendEvent = "Start Movie" };
		movies.helicopterLandMovie = Movie("HelicopterLandMovie", movies.transform,
			ToMovie(true),
			new CameraFadePlayMakerAction { fadeDuration = 0.5f, doFadeIn = true },
			new ShowGoPlayMakerAction(),
			new MovieRoutinesAction { pause = MovieRoutineAction.STOP },
			Cam(true),
			new CameraSetToHeliGroundPlayMakerAction(),
			new HelicopterPlayMakerAction { action = HelicopterActionNames.LAND },
			new HeroMoviePrepare { forAction = HeroMovieActions.HELICOPTER_WALK_TO },
			new HeroMoviePlayMakerAction { action = HeroMovieActions.HELICOPTER_WALK_TO },
			new HeroMoviePlayMakerAction { action = HeroMovieActions.HELICOPTER_JUMP },
			Attach(true),
			takeOff,
			new HelicopterSoundAction());
		// It takes off with the hero, the bars close, the hero is let go and the next level view opens.
		movies.helicopterTakeoffMovie = takeOff.toFsm = Movie("HelicopterTakeoffMovie", movies.transform,
			new HelicopterPlayMakerAction { action = HelicopterActionNames.TAKEOFF },
			new CameraFadePlayMakerAction { fadeDuration = 0.5f, doFadeIn = false },
			Attach(false),
			Cam(false),
			new SwitchScreenPlayMakerAction { toView = ViewNames.NEXT_LEVEL });
		Scene.Add("MovieState", root, typeof(Text), typeof(MovieState));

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

	static PlayMakerFSM Movie(string name, Transform parent, params FsmStateAction[] actions) {
		var fsm = Scene.Add(name, parent, typeof(PlayMakerFSM)).GetComponent<PlayMakerFSM>();
		foreach (var action in actions) fsm.AddAction("Start Movie", action);
		return fsm;
	}

	static FsmStateAction ToMovie(bool toMovie) => new PlayerControlToMoviePlayMakerAction { toMovie = toMovie, supressHurryUppers = toMovie };
	static FsmStateAction Cam(bool detach) => new CameraDetachFromHeroPlayMakerAction { doDetach = detach };
	static FsmStateAction Attach(bool attach) => new AttachPlayerToHelicopterPlayMakerAction { doAttach = attach };

	// A path on the ground (the setter lifts each point by the sprite's foot offset, above the hero's centre).
	static void Path(HeroMovieActions action, Transform parent, params Vector3[] points) {
		var setter = Scene.Add(action.ToString(), parent, typeof(HeroMovieActionPathSetter)).GetComponent<HeroMovieActionPathSetter>();
		setter.forAction = action;
		setter.path = new List<Transform>();
		foreach (var point in points) setter.path.Add(Point(setter.transform, point));
	}

	static Transform Point(Transform parent, Vector3 at) {
		var t = Scene.Add("Point", parent).transform;
		t.localPosition = at + Vector3.up * 0.05f;
		return t;
	}

	static void Portal(string name, Transform parent, Vector3 at, bool entrance) {
		var spawner = Scene.Add(name, parent, typeof(PortalSpawner));
		spawner.transform.localPosition = at;
		spawner.GetComponent<PortalSpawner>().isEnterance = entrance;
	}

}

// The host's picture of the movies: who drives the hero, where the helicopter is, the bars, the pause button.
public class MovieState : MonoBehaviour {
	void LateUpdate() {
		var movies = Movies.Instance;
		GetComponent<Text>().text = string.Format(System.Globalization.CultureInfo.InvariantCulture,
			"hero moved by {0}, helicopter y {1:F2}{2}, bars {3}, pause {4}", HeroMovieControl.Instance.controlledByMovie ? "movie" : "player",
			movies.helicopterControl.helicopter.transform.position.y, movies.playerAttachedToHelicopter ? " with the hero" : "",
			movies.caseton.casetonObject.activeSelf ? "shown" : "hidden", movies.showingPause ? "shown" : "hidden");
	}
}
