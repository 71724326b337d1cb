// The scene's objects for issue 8 (blank art): the enemies with their prefab, the hazards (each in a segment
// prefab of its own, and a chunk description of each in HazardChunks), the hurry-uppers with their warning and
// javelins, the "go" sign, the chaser with its danger displays, the tremors, and a button in the PLATFORMER part
// that runs the enemies' command that nothing in the game runs (CollectEnemies).
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Spine.Unity;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the enemies, hurry-uppers, chaser and hazards from code and registers their prefabs by
/// path. Build also edits objects that already exist: the Player, Camera.main, the PLATFORMER view
/// part and every level in Chunks.Instance.levels.
/// </summary>
public static class EnemiesScene {
	/// <summary>
	/// Each path is used both to register a prefab and in the fields that name it, such as
	/// enemyNames, projectilePrefabName and chaserPrefabName, so one constant keeps both sides in
	/// step.
	/// </summary>
	public const string EnemyPrefab = "Enemies/Enemy", JavelinsPrefab = "HurryUppers/Javelins", JavelinPrefab = "HurryUppers/Javelin",
		ChaserPrefab = "Chaser/Chaser", PillarPrefab = "Pillars/Pillar", UnstablePlatformPrefab = "UnstablePlatforms/Platform";

	// One chunk a hazard segment (the enemy's first), each with the javelin hurry-upper.
	public static readonly List<ChunkDescription> HazardChunks = new List<ChunkDescription>();

	/// <summary>
	/// Holds the path of each segment prefab, in the order Segment made them; BuildHazards clears
	/// it first and turns each entry into one hazard chunk.
	/// </summary>
	static readonly List<string> segments = new List<string>();

	/// <summary>
	/// BuildHazards runs last, and it rewrites each level's chunk list.
	/// </summary>
	public static void Build() {
		var root = Scene.Add("EnemiesArea", null).transform;
		// The layer index serves both as a layer and, shifted as 1 << ground, as a collision mask
		// bit.
		var ground = LayerMask.NameToLayer("Ground");

		var enemies = Scene.Add("Enemies", root, typeof(Enemies)).GetComponent<Enemies>();
		enemies.enemyContainer = Scene.Add("EnemyContainer", root);
		enemies.enemyNames = new List<string> { EnemyPrefab };
		// The prefab is registered under the same path that enemyNames lists.
		Prefab(EnemyPrefab, Enemy(ground));

		// Tremors shakes the transform of the camera that is main at build time.
		Scene.Add("Tremors", root, typeof(Tremors)).GetComponent<Tremors>().shaken = Camera.main.transform;

		BuildHurryUppers(root);
		BuildChaser(root);
		var view = ViewsScene.Part(ViewNames.PLATFORMER);
		Button("CollectEnemies", view, typeof(CollectEnemiesCommand));

		// FindObjectOfType returns null when no Player exists, and the next line would then throw,
		// so the hero must be built before Build runs.
		var hero = UnityEngine.Object.FindObjectOfType<Player>();
		var fall = hero.gameObject.AddComponent<HeroFallKill>();
		fall.hero = hero.GetComponent<Controller2D>();
		fall.player = hero;
		fall.fallDetectTime = 3;

		BuildHazards(ground);
	}

	// A patrolling enemy: it walks its ground between limits, dies when stomped and kills on touch.
	static GameObject Enemy(int ground) {
		// All the enemy's parts live on one object, so each GetComponent below finds its sibling.
		var go = new GameObject("Enemy", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(Controller2D), typeof(SkeletonAnimation),
			typeof(StartWithSpineAnimation), typeof(EnemySpine), typeof(EnemyMovementController), typeof(EnemyTrigger));
		go.layer = LayerMask.NameToLayer("Enemy");
		// The body is kinematic, so physics never moves it and the enemy moves only through its
		// own code.
		go.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		// The mask holds only the ground layer bit, so layer 8, for example, gives 1 << 8 = 256.
		go.GetComponent<Controller2D>().collisionMask = 1 << ground;
		var skeleton = go.GetComponent<SkeletonAnimation>();
		var start = go.GetComponent<StartWithSpineAnimation>();
		start.skeleton = skeleton;
		// The enemy starts with a looping idle animation.
		start.toTrigger = "idle";
		start.loop = true;
		var spine = go.GetComponent<EnemySpine>();
		spine.skeleton = skeleton;
		// These names must match animations in the enemy's skeleton.
		spine.idle = "idle"; spine.walk = "walk"; spine.attack = "attack"; spine.death = "death";
		var move = go.GetComponent<EnemyMovementController>();
		move.controller = go.GetComponent<Controller2D>();
		move.spine = spine;
		move.gravity = 10;
		move.movementSpeed = 2;
		move.idleTime = 0.5f;
		var trigger = go.GetComponent<EnemyTrigger>();
		trigger.movementController = move;
		trigger.spine = spine;
		trigger.deathMethod = EndGameMethods.NORMAL_DEAD;
		// The head marker is 0.2 units above the enemy's origin.
		trigger.headLevel = At("Head", go.transform, 0, 0.2f);
		return go;
	}

	// The hurry-uppers, their warning (a PLATFORMER view part) and the "go" sign; javelins kill where they land.
	static void BuildHurryUppers(Transform root) {
		var uppers = Scene.Add("HurryUppers", root, typeof(HurryUppers)).GetComponent<HurryUppers>();
		uppers.hurryUpperSpawnsContainer = Scene.Add("HurryUpperSpawns", root);
		var view = ViewsScene.Part(ViewNames.PLATFORMER);
		// The warning hangs under the PLATFORMER view part, and its one part shows HURRY UP! and
		// starts inactive.
		uppers.warningObject = Scene.Add("HurryUpperWarning", view, typeof(HurryUpperWarning)).GetComponent<HurryUpperWarning>();
		uppers.warningObject.warnings = new HurryUpperWarningPart[] { Part("Danger", uppers.warningObject.transform, "HURRY UP!") };
		// The tutorial hurry-upper is a scene object made inactive after setup, while the Javelins
		// copy is a prefab, and both get the same settings from Projectiles.
		var tutorial = Scene.Add("TutorialHurryUpper", root, typeof(HurryUpperFallingProjectiles));
		Projectiles(tutorial.GetComponent<HurryUpperFallingProjectiles>());
		tutorial.SetActive(false);
		uppers.tutorialHurryUpper = tutorial.GetComponent<HurryUpperFallingProjectiles>();
		var javelins = new GameObject("Javelins", typeof(HurryUpperFallingProjectiles));
		Projectiles(javelins.GetComponent<HurryUpperFallingProjectiles>());
		Prefab(JavelinsPrefab, javelins);
		// The javelin prefab is registered under the path that Projectiles sets as
		// projectilePrefabName.
		Prefab(JavelinPrefab, Javelin());

		// The go sign hangs under the PLATFORMER view part, and GoUpdater points at the GoInfo on
		// the same object.
		var go = Scene.Add("Go", view, typeof(GoInfo), typeof(GoUpdater));
		go.GetComponent<GoInfo>().go = Part("GoSign", go.transform, "GO!");
		go.GetComponent<GoUpdater>().go = go.GetComponent<GoInfo>();
		go.GetComponent<GoUpdater>().idleTimeNeededForGoToShow = 3;
	}

	static void Projectiles(HurryUpperFallingProjectiles upper) {
		// Between javelins there are at least 0.5 and at most 1 units of time.
		upper.countdownPerSegment = 2;
		upper.minProjectileInterval = 0.5f;
		upper.maxProjectileInterval = 1;
		upper.projectilePrefabName = JavelinPrefab;
	}

	static GameObject Javelin() {
		var go = new GameObject("Javelin", typeof(HurryUpperJavelin));
		var javelin = go.GetComponent<HurryUpperJavelin>();
		javelin.javelinTime = 1;
		javelin.destructionTime = 0.5f;
		javelin.randomizationRange = 1;
		javelin.throwOffset = new Vector3(0, 10, 0);
		javelin.mark = Scene.Add("Mark", go.transform);
		// Only the spear kills, through a 0.2 by 1 trigger box, while the mark and the break
		// pieces are harmless.
		javelin.javelin = Killer(Scene.Add("Spear", go.transform, typeof(JavelinAnimation)), 0.2f, 1).GetComponent<JavelinAnimation>();
		javelin.breakJavelin = Scene.Add("Break", go.transform, typeof(JavelinBreakAnimation)).GetComponent<JavelinBreakAnimation>();
		// The break animation gets exactly two pieces, Piece0 and Piece1.
		javelin.breakJavelin.svgs = new[] { 0, 1 }.Select(i => Scene.Add("Piece" + i, javelin.breakJavelin.transform, typeof(SVGRenderer)).GetComponent<SVGRenderer>()).ToArray();
		return go;
	}

	// The chaser and its prefab, which carries its danger bar.
	static void BuildChaser(Transform root) {
		var chaser = Scene.Add("Chaser", root, typeof(Chaser)).GetComponent<Chaser>();
		chaser.chaserContainer = Scene.Add("ChaserContainer", root);
		chaser.chaserPrefabName = ChaserPrefab;
		chaser.minPSpeed = 2; chaser.maxPSpeed = 6;
		chaser.minDDelta = 3; chaser.maxDDelta = 8; chaser.safeDDelta = 2;
		chaser.maxDistance = 20; chaser.initialDistance = 10;
		chaser.minSpeedup = 0.9f; chaser.maxSpeedup = 1.1f;
		chaser.safeTime = 5; chaser.notChasingTime = 5;

		// The chaser body is one prefab, and the danger bar below is built under it after it is
		// registered.
		var go = new GameObject("ChaserBody", typeof(SpriteRenderer), typeof(ChaserMovement), typeof(ChaserKill), typeof(ChaserAnimation));
		var movement = go.GetComponent<ChaserMovement>();
		movement.sprite = go.GetComponent<SpriteRenderer>();
		// The player track starts empty and is refreshed every 0.1 s.
		movement.playerTrack = new List<Vector3>();
		movement.playerTrackRefreshRate = 0.1f;
		movement.startDelay = 0.5f;
		go.GetComponent<ChaserKill>().killDistance = 0.5f;
		Prefab(ChaserPrefab, go);

		var bar = Scene.Add("ChaserBar", go.transform, typeof(ChaserDistanceDisplay), typeof(ChaserDangerBarAnimation));
		bar.GetComponent<ChaserDistanceDisplay>().fill = Scene.Add("ChaserFill", bar.transform, typeof(Image)).GetComponent<Image>();
		var danger = bar.GetComponent<ChaserDangerBarAnimation>();
		danger.dangerTreshold = 0.3f;
		danger.white = Color.white;
		// Transparent is white with alpha 0, so fading between the two changes only opacity.
		danger.transparent = new Color(1, 1, 1, 0);
		danger.animDuration = 0.25f;
		danger.barSafe = Scene.Add("BarSafe", bar.transform, typeof(Image)).GetComponent<Image>();
		danger.barDanger = Scene.Add("BarDanger", bar.transform, typeof(Image)).GetComponent<Image>();
		danger.skullSafe = Scene.Add("SkullSafe", bar.transform, typeof(Image)).GetComponent<Image>();
		danger.skullDanger = Scene.Add("SkullDanger", bar.transform, typeof(Image)).GetComponent<Image>();
		// Only the safe skull starts visible, and the danger text below also starts inactive.
		danger.skullDanger.gameObject.SetActive(false);
		danger.dangerText = Scene.Add("ChaserDanger", bar.transform, typeof(ChaserDangerTextAnimation)).GetComponent<ChaserDangerTextAnimation>();
		danger.dangerText.appearTime = 0.2f; danger.dangerText.appearScale = 1;
		danger.dangerText.shakePeriodTime = 0.5f; danger.dangerText.shakeAmount = 0.05f;
		Scene.Add("ChaserDangerText", danger.dangerText.transform, typeof(Text)).GetComponent<Text>().text = "DANGER!";
		danger.dangerText.gameObject.SetActive(false);
	}

	// The hazards, one segment prefab each.
	static void BuildHazards(int ground) {
		// The list is cleared first, so the loop at the end makes one chunk per segment from this
		// run.
		segments.Clear();
		var enemy = Segment("Enemy", ground, 12);
		// The spawn point sits at x 6 of the 12-wide segment, and its limits at 2 and 10 leave 4
		// units to each side.
		var spawn = At("EnemySpawn", enemy, 6, 0.5f).gameObject.AddComponent<EnemySpawn>();
		spawn.limitLeft = At("Left", enemy, 2, 0);
		spawn.limitRight = At("Right", enemy, 10, 0);
		LevelsScene.Tutorial(enemy, TutorialNames.ENEMY_KILL, 1, 0);

		var spikes = Killer(Scene.Add("Spikes", Segment("Spikes", ground, 8), typeof(SpikesMovement)), 1, 0.5f);
		// The 0.5-high box centred at y -0.25 spans y -0.5 to 0, inside the ground whose top is at
		// y 0, and moving up by 0.5 lifts it to y 0 to 0.5.
		spikes.transform.localPosition = new Vector3(4, -0.25f);
		var move = spikes.GetComponent<SpikesMovement>();
		move.moveAmount = Vector3.up * 0.5f; move.moveTime = 0.2f; move.delay = 1;

		var temple = Scene.Add("TemplePillar", Segment("TemplePillar", ground, 8), typeof(TemplePillar)).GetComponent<TemplePillar>();
		// The root stands above the ground, and the stone rests below it, on the ground.
		temple.transform.localPosition = new Vector3(4, 1);
		temple.pillar = Crusher("Stone", temple.transform).gameObject;
		temple.pillar.transform.localPosition = new Vector3(0, -1);
		temple.startHeight = 4; temple.activationDistance = 6; temple.dropTime = 0.3f; temple.delayTime = 1;
		// One Base marker at ground level under the segment serves as both soundTarget and gnd.
		temple.soundTarget = temple.gnd = At("Base", temple.transform.parent, 4, 0);

		var icicle = Killer(Scene.Add("Icicle", Segment("Icicle", ground, 8), typeof(IcycleControl)), 0.5f, 1).GetComponent<IcycleControl>();
		// Setting the start position and initialPosition in one statement keeps the two equal.
		icicle.transform.localPosition = icicle.initialPosition = new Vector3(4, 3);
		icicle.groundY = 0.5f;
		icicle.parts = icicle.gameObject.AddComponent<ParticleSystem>();
		icicle.svg = icicle.gameObject.AddComponent<SVGRenderer>();
		// daCollider is the trigger box that Killer added.
		icicle.daCollider = icicle.GetComponent<BoxCollider2D>();

		var saws = Segment("CastleSaws", ground, 8);
		var groundSaw = Killer(Scene.Add("GroundSaw", saws, typeof(CastleGroundSaw), typeof(CastleSaw)), 1, 1).GetComponent<CastleGroundSaw>();
		// The ground saw runs between x 2 and 6 at height 0.5, at the same speed both ways.
		groundSaw.start = At("SawStart", saws, 2, 0.5f);
		groundSaw.stop = At("SawStop", saws, 6, 0.5f);
		groundSaw.backSpeed = groundSaw.forwardSpeed = 1.5f; groundSaw.diffModifier = 0.05f;
		var moving = Scene.Add("MovingSaw", saws, typeof(CastleMovingSaw)).GetComponent<CastleMovingSaw>();
		// The moving saw sits at its parent's origin, so its path from (1, 3) to (7, 3) is the
		// same in segment space.
		moving.saw = Killer(Scene.Add("Saw", moving.transform), 1, 1).transform;
		moving.start = At("Start", moving.transform, 1, 3);
		moving.end = At("End", moving.transform, 7, 3);
		moving.speed = 2;
		var blade = Scene.Add("Blade", saws, typeof(CastleBladeControl)).GetComponent<CastleBladeControl>();
		blade.transform.localPosition = new Vector3(4, 5);
		blade.referencePoint = blade.transform;
		blade.bladeAnim = Killer(Scene.Add("Swing", blade.transform, typeof(RopeSwingAnim)), 0.5f, 0.5f).GetComponent<RopeSwingAnim>();
		// The blade swings 45 degrees about its own position at (4, 5).
		blade.bladeAnim.angle = 45; blade.bladeAnim.swingTime = 1; blade.bladeAnim.alwaysMaxSwing = true;

		var lava = Segment("LavaRocks", ground, 8);
		var triple = Scene.Add("LavaRockTriple", lava, typeof(LavaRockTriple)).GetComponent<LavaRockTriple>();
		triple.activationDistance = 7.5f; triple.delay = 1;
		// The triple controls rocks at x 2 and 4 as its normal set and one at x 6 as its
		// alternate, while the rock at x 7 hangs directly under the segment and is not controlled.
		triple.normal = new[] { 2, 4 }.Select(x => LavaRock(triple.transform, x, true)).ToArray();
		triple.altRocks = new[] { LavaRock(triple.transform, 6, true) };
		LavaRock(lava, 7, false);

		var mountain = Segment("Mountain", ground, 10);
		var geyser = Scene.Add("Geyser", mountain, typeof(MountainGeyser)).GetComponent<MountainGeyser>();
		geyser.transform.localPosition = new Vector3(3, 0);
		geyser.stream = Killer(Scene.Add("Stream", geyser.transform), 1, 3).transform;
		// The 3-high stream centred 1.5 above the geyser spans from the geyser up to 3 units above
		// it.
		geyser.stream.localPosition = new Vector3(0, 1.5f);
		geyser.boil = At("Boil", geyser.transform, 0, 0);
		geyser.particle = At("Particle", geyser.transform, 0, 3);
		geyser.move = 3; geyser.minScale = 0.2f; geyser.stillTime = 1; geyser.moveTime = 0.5f; geyser.scaleTime = 0.3f;
		var hammer = Scene.Add("Hammer", mountain, typeof(MountainHammer)).GetComponent<MountainHammer>();
		hammer.transform.localPosition = new Vector3(7, 4);
		Killer(Scene.Add("HammerHead", hammer.transform), 1, 1).transform.localPosition = new Vector3(0, 3);
		hammer.hammerTime = 1.5f;
		hammer.theCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		// Relative to the hammer at (7, 4), the tremor points land at (4, 0) and (10, 0) in the
		// segment, on the ground at the head's sides, and the second one is the segment's end.
		hammer.tremor1 = At("Tremor1", hammer.transform, -3, -4);
		hammer.tremor2 = At("Tremor2", hammer.transform, 3, -4);

		var jungle = Segment("Jungle", ground, 10);
		// The piranha's pit (x 1 to 4) between the banks, with its water, which drowns.
		var bank = jungle.GetComponentInChildren<BoxCollider2D>(true);
		bank.size = new Vector2(1, 1);
		bank.offset = new Vector2(0.5f, -0.5f);
		// The far bank spans x 4 to 10.
		Ground(At("FarBank", jungle, 4, 0), ground, 6);
		// The 3 by 1 water box centred at (2.5, -1) fills x 1 to 4, which is exactly the pit
		// between the banks.
		Killer(At("Water", jungle, 2.5f, -1).gameObject, 3, 1).GetComponent<DeathTrigger>().deathMethod = EndGameMethods.DROWN;
		var piranha = Killer(Scene.Add("Piranha", jungle, typeof(SkeletonAnimation), typeof(PiranhaMovement)), 0.5f, 0.5f).GetComponent<PiranhaMovement>();
		piranha.transform.localPosition = new Vector3(2, -1);
		piranha.piranhaSkeleton = piranha.GetComponent<SkeletonAnimation>();
		// The piranha rises from (2, -1) to (2.5, 3) and drops to (3, -1), with the linear curve
		// set below.
		piranha.pathPoints = new[] { At("Jump0", jungle, 2, -1), At("Jump1", jungle, 2.5f, 3), At("Jump2", jungle, 3, -1) };
		piranha.moveTime = 1.5f; piranha.delay = 1;
		piranha.ease = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		piranha.animationIdle = "idle"; piranha.animationChomp = "chomp";
		var plant = Scene.Add("Plant", jungle, typeof(PlantControl)).GetComponent<PlantControl>();
		plant.transform.localPosition = new Vector3(5, 0.5f);
		plant.plantFlower = At("Flower", plant.transform, 0, 0);
		plant.fumesParticle = Fumes("Fumes", plant.transform);
		plant.flameTime = 2; plant.delay = 2;
		var spiked = Scene.Add("SpikedPlant", jungle, typeof(SpikedPlantControl)).GetComponent<SpikedPlantControl>();
		spiked.transform.localPosition = new Vector3(8, 0.5f);
		// Only the big plant gets a killing box, while the small plant is a plain object.
		spiked.bigPlant = Killer(Scene.Add("Big", spiked.transform), 1, 1);
		spiked.smallPlant = Scene.Add("Small", spiked.transform);
		spiked.flameTime = 1.5f; spiked.delay = 1.5f;

		var temple2 = Segment("Temple", ground, 10);
		var flamer = Scene.Add("Flamer", temple2, typeof(TempleFlamerControl), typeof(TempleFlamesSound)).GetComponent<TempleFlamerControl>();
		flamer.transform.localPosition = new Vector3(3, 0.5f);
		flamer.particles = new List<ParticleSystem> { Fumes("Flames", flamer.transform) };
		flamer.flameTime = 1.5f; flamer.delay = 1.5f;
		var skull = Scene.Add("Skull", temple2, typeof(SkullControl)).GetComponent<SkullControl>();
		skull.traveltime = 4;
		// The skull goes round a 3 by 2 rectangle with corners (6, 2), (9, 2), (9, 4) and (6, 4),
		// taking 4 units of time.
		skull.path = new[] { At("Path0", temple2, 6, 2), At("Path1", temple2, 9, 2), At("Path2", temple2, 9, 4), At("Path3", temple2, 6, 4) };
		skull.skull = Killer(Scene.Add("Head", skull.transform), 0.8f, 0.8f).transform;
		// The flame, jaw and top markers are placed relative to the skull's head, so they move
		// with it.
		skull.flame = At("Flame", skull.skull, 0, 0.5f);
		skull.jaw = At("Jaw", skull.skull, 0, -0.3f);
		skull.head = At("Top", skull.skull, 0, 0.2f);

		var tomb = Segment("Tomb", ground, 10);
		var fumes = Scene.Add("Fumes", tomb, typeof(TombFumes)).GetComponent<TombFumes>();
		fumes.fumes = new List<ParticleSystem> { Fumes("Fume0", fumes.transform), Fumes("Fume1", fumes.transform) };
		fumes.interval = 1;
		var fume = Scene.Add("Fume", tomb, typeof(TombFume)).GetComponent<TombFume>();
		fume.ps = Fumes("Vent", fume.transform);
		fume.delay = 0.5f; fume.playDuration = 1; fume.pauseDuration = 1.5f;
		// The sword kills through a 0.3 by 3 box at (7, 3).
		var sword = Killer(Scene.Add("Sword", tomb, typeof(TombSword)), 0.3f, 3);
		sword.transform.localPosition = new Vector3(7, 3);
		sword.GetComponent<TombSword>().interval = 0.5f; sword.GetComponent<TombSword>().animTime = 2;

		// A pillar for the pillars chunks (PillarsChunk sets its period), and an unstable platform of four blocks.
		var pillar = new GameObject("Pillar", typeof(Pillar)).GetComponent<Pillar>();
		pillar.begin = At("Begin", pillar.transform, 0, 0);
		// The pillar is 4 wide, with its own ground and the stone at its midpoint x 2.
		pillar.end = At("End", pillar.transform, 4, 0);
		Ground(pillar.transform, ground, 4);
		pillar.pillar = Crusher("Stone", pillar.transform).gameObject;
		pillar.pillar.transform.localPosition = new Vector3(2, 0);
		pillar.startHeight = 4; pillar.activationDistance = 8;
		Prefab(PillarPrefab, pillar.gameObject);

		var platform = new GameObject("UnstablePlatform", typeof(UnstablePlatform)).GetComponent<UnstablePlatform>();
		platform.ground = Scene.Add("Ground", platform.transform, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
		platform.ground.gameObject.layer = ground;
		// The platform's ground is 4 by 0.5 and centred on the platform's origin.
		platform.ground.size = new Vector2(4, 0.5f);
		platform.landedOn = Scene.Add("LandedOn", platform.transform, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(PlatformLandedOn)).GetComponent<PlatformLandedOn>();
		platform.landedOn.GetComponent<BoxCollider2D>().isTrigger = true;
		platform.landedOn.GetComponent<BoxCollider2D>().size = new Vector2(4, 1);
		// The landing trigger is 4 by 1 with offset (2, 0.5), so it spans x 0 to 4 and y 0 to 1.
		platform.landedOn.GetComponent<BoxCollider2D>().offset = new Vector2(2, 0.5f);
		platform.landedOn.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		// The four blocks are named Block0 to Block3, in index order.
		platform.segments = new[] { 0, 1, 2, 3 }.Select(i => Block(platform.transform, i)).ToArray();
		platform.fallTimeToStableTimeRatio = 0.2f;
		Prefab(UnstablePlatformPrefab, platform.gameObject);

		HazardChunks.Clear();
		foreach (var name in segments) {
			var chunk = ScriptableObject.CreateInstance<ChunkDescription>();
			// The chunk is named after the path with its prefix cut off, so "Segments/Enemy"
			// becomes "Enemy"; a name without '/' gives IndexOf -1 and stays whole.
			chunk.name = name.Substring(name.IndexOf('/') + 1);
			// One Segments entry with min and max count 1 makes the chunk exactly that one
			// segment.
			chunk.segments = new[] { new Segments { segments = new[] { name }, minCount = 1, maxCount = 1 } };
			chunk.hurryUpperName = JavelinsPrefab;
			HazardChunks.Add(chunk);
		}
		// Each level carries the enemy and its flavour's hazards.
		string[][] hazards = { new[] { "Jungle", "Spikes" }, new[] { "TemplePillar", "Temple" }, new[] { "Icicle", "Mountain", "LavaRocks" },
			new[] { "CastleSaws" }, new[] { "Tomb", "Spikes" } };
		// The flavour indexes hazards, so it must be 0 to 4. For example, flavour 2 appends Enemy,
		// Icicle, Mountain and LavaRocks after the level's existing chunks.
		foreach (var level in Chunks.Instance.levels)
			level.chunks = level.chunks.Concat(HazardChunks.Where(c => c.name == "Enemy" || hazards[(int)level.flavor].Contains(c.name))).ToArray();
	}

	// A ground segment prefab of the given width, registered as Segments/<name>; hazards go under it.
	static Transform Segment(string name, int ground, float width) {
		var go = new GameObject(name, typeof(SimpleSegment));
		var segment = go.GetComponent<SimpleSegment>();
		// Begin and end mark x 0 and x width, and the ground between them has its top at y 0.
		segment.begin = At("Begin", go.transform, 0, 0);
		segment.end = At("End", go.transform, width, 0);
		Ground(go.transform, ground, width);
		Prefab("Segments/" + name, go);
		segments.Add("Segments/" + name);
		// A coin over the hazard, shown half of the time, never on the tutorial level.
		var coin = At("Coin", go.transform, width / 2, 2.5f).gameObject.AddComponent<CoinAppearRule>();
		// The coin is the pooled "Coins/Coin" prefab.
		coin.coinPrefab = "Coins/Coin";
		coin.probability = 0.5f;
		coin.dontShowInTutorial = true;
		return go.transform;
	}

	static void Ground(Transform parent, int ground, float width) {
		// The box spans x 0 to width and y -1 to 0, so for width 8 the offset is (4, -0.5).
		var box = Scene.Add("Ground", parent, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
		box.gameObject.layer = ground;
		box.size = new Vector2(width, 1);
		box.offset = new Vector2(width / 2, -0.5f);
	}

	// Gives the object a trigger box of the given size that kills the player, on a kinematic body.
	static GameObject Killer(GameObject go, float width, float height) {
		var box = go.AddComponent<BoxCollider2D>();
		box.isTrigger = true;
		box.size = new Vector2(width, height);
		// At least one Rigidbody2D is needed for Unity to report trigger contacts, and kinematic
		// keeps the object still under gravity.
		go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		go.AddComponent<DeathTrigger>().deathMethod = EndGameMethods.NORMAL_DEAD;
		return go;
	}

	// A falling stone that crushes the player under it.
	static Transform Crusher(string name, Transform parent) {
		var go = Scene.Add(name, parent, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(PillarCrush));
		go.GetComponent<BoxCollider2D>().isTrigger = true;
		// The offset raises the box by half a unit, so at its default size it sits above the
		// stone's origin.
		go.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0.5f);
		go.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		go.GetComponent<PillarCrush>().crushing = true;
		return go.transform;
	}

	static LavaRock LavaRock(Transform parent, float x, bool controlled) {
		var rock = Killer(Scene.Add("LavaRock", parent, typeof(LavaRock)), 0.8f, 0.8f).GetComponent<LavaRock>();
		// Rocks start at y -1, below the ground's top.
		rock.transform.localPosition = new Vector3(x, -1);
		rock.controlled = controlled;
		return rock;
	}

	static ParticleSystem Fumes(string name, Transform parent) {
		var go = Scene.Add(name, parent, typeof(ParticleSystem), typeof(DeathParticleCollision));
		var kill = go.GetComponent<DeathParticleCollision>();
		kill.particles = go.GetComponent<ParticleSystem>();
		// A single particle hitting the player is enough to kill.
		kill.particlesNeeded = 1;
		kill.endMethod = EndGameMethods.NORMAL_DEAD;
		return kill.particles;
	}

	static UnstablePlatformBlock Block(Transform parent, int i) {
		var block = Scene.Add("Block" + i, parent, typeof(UnstablePlatformBlock)).GetComponent<UnstablePlatformBlock>();
		block.sprite = Scene.Add("Sprite", block.transform, typeof(SVGRenderer)).GetComponent<SVGRenderer>();
		// Each block's begin and end lie half a unit to each side of the block.
		block.begin = At("Begin", block.transform, -0.5f, 0);
		block.end = At("End", block.transform, 0.5f, 0);
		block.breaking = block.gameObject.AddComponent<ParticleSystem>();
		return block;
	}

	// A warning part showing a label.
	static HurryUpperGo Part(string name, Transform parent, string label) {
		var go = Scene.Add(name, parent, typeof(HurryUpperGo));
		Scene.Add(name + "Text", go.transform, typeof(Text)).GetComponent<Text>().text = label;
		// The part starts hidden.
		go.SetActive(false);
		return go.GetComponent<HurryUpperGo>();
	}

	// Prefabs are kept inactive, so a copy wakes only when the game activates it.
	static void Prefab(string path, GameObject go) {
		go.SetActive(false);
		// The object is registered under its path; Enemy, for example, is registered under
		// EnemyPrefab.
		Resources.Register(path, go);
	}

	// A button whose click runs its command.
	static GameObject Button(string name, Transform parent, Type command) {
		var go = Scene.Add(name, parent, command);
		// The component type passed in must derive from Command, or GetComponent returns null and
		// this line throws.
		go.AddComponent<Button>().onClick.AddListener(go.GetComponent<Command>().Execute);
		return go;
	}

	static Transform At(string name, Transform parent, float x, float y) {
		var t = Scene.Add(name, parent).transform;
		// A bare marker placed at (x, y) in its parent's space.
		t.localPosition = new Vector3(x, y);
		return t;
	}
}
