// The scene's objects for issue 7 (blank art): Levels and Chunks with the level data (a level description per
// flavour, the corridor, their chunk descriptions and segment sets), the fillers, special effects and relics, the
// pooled prefabs they ask for; the run's start set (StartLevels + ChunksActivator, then the PLATFORMER view),
// which the hero button's PLAY runs; the relics' drop, which the level's start movie runs; the button StopLevels
// (ChunksActivator + HurryUpperStopCommand: the game tears a level down only as it starts the next one, in
// Chunks.StartGenerating); the label LevelInfo shows the level built. The older map generation builds its map
// far below.
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SVGImporter;
using Spine.Unity;

public static class LevelsScene {
	static readonly string[] names = { "Jungle", "Temple", "Mountain", "Castle", "Tomb" };

	public static void Build() {
		BuildPrefabs();
		var root = Scene.Add("Levels", null);
		var levels = Scene.Add("LevelsControl", root.transform, typeof(Levels)).GetComponent<Levels>();
		levels.respawnPoint = Scene.Add("RespawnPoint", root.transform).transform;
		levels.minLevelLength = 60;
		levels.levelLengthPerLevelNumber = 20;

		var chunks = Scene.Add("Chunks", root.transform, typeof(Chunks), typeof(CommandSet)).GetComponent<Chunks>();
		chunks.levels = names.Select((n, i) => Level(n, (LevelFlavor)i)).ToArray();
		// As saved in the scene: the first level's look until a level is generated.
		chunks.currentLevel = chunks.levels[0];
		chunks.levelCorridor = Level("Corridor", LevelFlavor.JUNGLE);
		chunks.levelCorridor.first = Chunk("Corridor", ChunkDifficulties.EASY, Set(3, 3, "Segments/Simple"));
		chunks.chunkPrefab = "Chunks/Composite";
		chunks.chunkContainer = Scene.Add("ChunkContainer", root.transform).transform;
		chunks.backgroundContainer = Scene.Add("BackgroundContainer", root.transform).transform;
		chunks.camera = Camera.main.transform;
		chunks.lavaCurve = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
		// No analytics here: an empty set.
		chunks.analyticsHelicopterCommand = chunks.GetComponent<CommandSet>();
		chunks.fillers = Scene.Add("Fillers", root.transform, typeof(Fillers)).GetComponent<Fillers>();
		chunks.fillers.fillersContainer = chunks.fillers.transform;
		chunks.fillers.fillerPrefabName = "Levels/Filler";

		var effects = Scene.Add("SpecialEffects", root.transform, typeof(SpecialEffects)).GetComponent<SpecialEffects>();
		effects.coinGainPrefab = "Effects/CoinGain";
		effects.fireFlyPrefab = "Effects/FireFly";
		effects.hitEffectPrefab = "Effects/Hit";
		effects.splashPrefab = "Effects/Splash";

		var relics = Scene.Add("Relics", root.transform, typeof(Relics)).GetComponent<Relics>();
		relics.relics = new bool[5];
		relics.relicPrefabName = "Levels/Relic";
		relics.relicContainer = Scene.Add("RelicContainer", root.transform);

		// The run's start, which the hero button's PLAY runs: the levels, then the view.
		var start = Scene.Add("RunStart", root.transform, typeof(CommandSet));
		ViewsScene.Part(ViewNames.HERO_SELECT).GetComponentInChildren<HeroSelectButtonHighlightedHero>(true).startGameCommand = start.GetComponent<CommandSet>();
		Scene.Add("StartLevelsStep", start.transform, typeof(StartLevels)).GetComponent<StartLevels>().nextLevels = StartLevelsCommand.START_LEVELS;
		var activate = Scene.Add("ActivateChunks", start.transform, typeof(ChunksActivator)).GetComponent<ChunksActivator>();
		activate.doActivate = true;
		activate.order = 1;
		var play = Scene.Add("EnterPlatformer", start.transform, typeof(EnterView)).GetComponent<EnterView>();
		play.viewToEnter = ViewNames.PLATFORMER;
		play.order = 4;
		Scene.Add("DropRelics", root.transform, typeof(DropRelicsCommand));
		// The level torn down, its hurry-uppers stopped with it.
		var stop = Button("StopLevels", root, typeof(CommandSet));
		Scene.Add("DeactivateChunks", stop.transform, typeof(ChunksActivator));
		Scene.Add("StopHurryUppers", stop.transform, typeof(HurryUpperStopCommand));
		Scene.Add("LevelInfo", root.transform, typeof(RectTransform), typeof(Text), typeof(LevelLabel));

		// The older map generation: a start chunk, random chunks and an end chunk, built when the map is enabled.
		var generator = Scene.Add("MapGenerator", root.transform, typeof(MapGenerator), typeof(ChunkGenerator)).GetComponent<ChunkGenerator>();
		generator.startChunk = "Map/Start";
		generator.endChunk = "Map/End";
		generator.chunkNames = new List<string> { "Map/Plain", "Map/Wide" };
		var map = Scene.Add("Map", root.transform, typeof(CreateMap)).GetComponent<CreateMap>();
		map.transform.position = new Vector3(-1000, -200);
		map.minChunks = 3;
		map.maxChunks = 5;
	}

	// A button that runs the command set or command on it.
	static GameObject Button(string name, GameObject parent, Type command) {
		var go = Scene.Add(name, parent.transform, typeof(RectTransform), typeof(Button), command);
		var c = (Command)go.GetComponent(command);
		go.GetComponent<Button>().onClick.AddListener(c.Execute);
		return go;
	}

	static LevelDescription Level(string name, LevelFlavor flavor) {
		var level = ScriptableObject.CreateInstance<LevelDescription>();
		level.name = name;
		level.flavor = flavor;
		level.first = Chunk("Start", ChunkDifficulties.EASY, Set(2, 2, "Segments/Simple"));
		level.last = Chunk("End", ChunkDifficulties.EASY, Set(1, 1, "Segments/LevelEnd"));
		level.tutorial = Chunk("Tutorial", ChunkDifficulties.EASY, Set(1, 1, "Segments/Simple"), Set(1, 1, "Segments/Liane"), Set(1, 1, "Segments/Simple"),
			Set(1, 1, "Segments/Hill"), Set(1, 1, "Segments/Enemy"));
		level.chunks = new[] {
			Chunk("Flat", ChunkDifficulties.EASY, Set(2, 3, "Segments/Simple", "Segments/Vulture")),
			Chunk("Elevators", ChunkDifficulties.EASY, Set(1, 2, "Segments/Elevator"), Set(1, 1, "Segments/Simple")),
			Chunk("Lianes", ChunkDifficulties.HARDER, Set(1, 1, "Segments/Simple"), Set(1, 1, "Segments/Liane"), Set(1, 1, "Segments/Simple")),
			Chunk("Crumbling", ChunkDifficulties.HARDER, Set(1, 1, "Segments/Simple"), Set(1, 1, "Segments/Unstable"), Set(1, 1, "Segments/Simple")),
			Chunk("Bonus", ChunkDifficulties.RANDOM, Set(2, 3, "Segments/JungleBonus")),
		};
		level.groundColor = new Color(0.4f, 0.3f, 0.2f);
		level.wateryColor = new Color(0.2f, 0.4f, 0.6f);
		level.respawnPointLocation = new Vector3(2, 1, 0);
		level.backgroundName = "Levels/Background";
		level.splashParticle = new Sprite();
		level.groundBgs = new[] { "Levels/GroundBg" };
		level.ingroundDecoName = "Levels/InGroundDeco";
		level.ingroundDecoNameNoRotate = "Levels/InGroundStone";
		level.enemyName = "Enemies/Enemy";
		level.footstep = ScriptableObject.CreateInstance<SoundClip>();
		level.music = new AudioClip { name = name + "Music", length = 60 };
		return level;
	}

	static ChunkDescription Chunk(string name, ChunkDifficulties difficulty, params Segments[] sets) {
		var chunk = ScriptableObject.CreateInstance<ChunkDescription>();
		chunk.name = name;
		chunk.difficulty = difficulty;
		chunk.segments = sets;
		chunk.hurryUpperName = "";
		return chunk;
	}

	static Segments Set(int min, int max, params string[] segments) =>
		new Segments { segments = segments, minCount = min, maxCount = max, disableRepeating = segments.Length > 1 };

	// The pooled prefabs, registered under the paths that the level data and the game ask for.
	static void BuildPrefabs() {
		var composite = Prefab("Chunks/Composite", typeof(CompositeChunk)).GetComponent<CompositeChunk>();
		Ends(composite.gameObject, 0, out composite.begin, out composite.end);

		var simple = Segment<SimpleSegment>("Segments/Simple", 8);
		Ground(simple.gameObject, new Vector3(4, 0), 8);
		// A row of coins over the ground, and the point a continue past it starts again from.
		foreach (var x in new[] { 3, 5, 7 }) Coin(simple.gameObject, new Vector3(x, 1), 1, 0);
		Add(simple.gameObject, "CheckPoint", new Vector3(4, 1), typeof(CheckPoint));
		var vulture = Segment<VultureSegment>("Segments/Vulture", 8);
		Ground(vulture.gameObject, new Vector3(4, 0), 8);
		var end = Segment<SimpleSegment>("Segments/LevelEnd", 12);
		Ground(end.gameObject, new Vector3(6, 0), 12);
		var trigger = Add(end.gameObject, "LevelTrigger", new Vector3(8, 2), typeof(BoxCollider2D), typeof(LevelTrigger));
		trigger.GetComponent<LevelTrigger>().coll = Box(trigger, null, new Vector2(1, 4), Vector2.zero, true);
		// The special coin, whose bonus coins fly out when it is taken.
		Coin(end.gameObject, new Vector3(4, 1), 1, 1);
		// The camera follows the hero up to the level's end.
		Add(end.gameObject, "CameraMaxPoint", new Vector3(6, 0), typeof(CameraMaxPoint));

		var elevator = Segment<ElevatorSegment>("Segments/Elevator", 0);
		elevator.wideWidth = 6;
		elevator.narrowWidth = 3;
		elevator.highPoint = 2;
		elevator.widePlatform = new List<Transform> { Ground(elevator.gameObject, Vector3.zero, 6).transform, Ground(elevator.gameObject, Vector3.zero, 6).transform };
		elevator.narrowPlatform = new List<Transform> { Ground(elevator.gameObject, Vector3.zero, 3).transform, Ground(elevator.gameObject, Vector3.zero, 3).transform };
		elevator.elevator = Ground(elevator.gameObject, Vector3.zero, 3).transform;
		elevator.elevator.gameObject.tag = "moving platform";
		var palisade = Add(elevator.gameObject, "Palisade", Vector3.zero, typeof(SpriteRenderer), typeof(FlavoredStrechablePalisade)).GetComponent<FlavoredStrechablePalisade>();
		palisade.daSprite = palisade.GetComponent<SpriteRenderer>();
		elevator.palisade = palisade;
		palisade.deSprites = names.Select(n => new Sprite { bounds = new Bounds(new Vector3(0, 1.5f), new Vector3(1, 3)) }).ToList();
		elevator.influenceZone = Zone(elevator.gameObject);

		var liane = Segment<LianeSegment>("Segments/Liane", 0);
		liane.widthPerLiane = 4;
		liane.lianes = new List<RopeSwingControl>();
		liane.objects = new List<GameObject>();
		for (int i = 0; i < 5; i++) {
			var rope = Rope(liane.gameObject);
			liane.lianes.Add(rope);
			liane.objects.Add(rope.gameObject);
		}
		liane.palisades = new List<StretchablePalisade> { Add(liane.gameObject, "Palisade", Vector3.zero, typeof(SpriteRenderer), typeof(StretchablePalisade)).GetComponent<StretchablePalisade>() };
		liane.palisades[0].sprite = liane.palisades[0].GetComponent<SpriteRenderer>();
		liane.influenceZone = Zone(liane.gameObject);
		// The tutorial level's first gap: the jumping tutorial before it.
		Tutorial(liane.transform, TutorialNames.JUMPING, -1.5f, 0);

		// The tutorial's wall (a block 2 high) and the slope down its far side.
		var hill = Segment<SimpleSegment>("Segments/Hill", 12);
		Ground(hill.gameObject, new Vector3(6, 0), 12);
		Ground(hill.gameObject, new Vector3(5, 2), 4, 2);
		Ground(hill.gameObject, new Vector3(8, 1), 2, 1);
		Tutorial(hill.transform, TutorialNames.WALL_JUMPING, 2, 0);
		Tutorial(hill.transform, TutorialNames.SLIDING, 6.5f, 2);

		var bonus = Segment<JungleBonusSegment>("Segments/JungleBonus", 4);
		bonus.ropeSwing = Rope(bonus.gameObject);
		bonus.ropeSwing.transform.localPosition = new Vector3(2, 6);
		// A coin under the rope that shows half of the time.
		var spawn = Add(bonus.gameObject, "CoinSpawn", new Vector3(2, 2), typeof(CoinSpawn)).GetComponent<CoinSpawn>();
		spawn.probability = 0.5f;
		spawn.coin = HeroesScene.CoinPrefab();
		spawn.coin.transform.SetParent(spawn.transform, false);

		var unstable = Segment<UnstablePlatformSegment>("Segments/Unstable", 0);
		unstable.minPlatformLength = 3;
		unstable.maxPlatformLength = 6;
		unstable.minPlatformGap = 1.5f;
		unstable.maxPlatformGap = 2.5f;
		unstable.minPlatformHeight = -0.5f;
		unstable.maxPlatformHeight = 0.5f;
		unstable.maxPlatforms = 4;
		unstable.minPlatformTime = 1;
		unstable.maxPlatformTime = 2;
		unstable.platforms = Enumerable.Range(0, 12).Select(i => Platform(Add(unstable.gameObject, "Platform" + i, Vector3.zero))).ToArray();
		unstable.water = Add(unstable.gameObject, "Water", Vector3.zero, typeof(StrechableWater)).GetComponent<StrechableWater>();

		// The other chunk kinds, built by their own Build(chunkIndex).
		var lava = Prefab("Chunks/ObstacleAndLava", typeof(ObstacleAndLavaChunk)).GetComponent<ObstacleAndLavaChunk>();
		Ends(lava.gameObject, 12, out lava.begin, out lava.end);
		lava.obstaclesBasic = Add(lava.gameObject, "ObstaclesBasic", new Vector3(4, 0.5f));
		lava.obstaclesAdvanced = Add(lava.gameObject, "ObstaclesAdvanced", new Vector3(8, 0.5f));
		lava.lava = Add(lava.gameObject, "Lava", new Vector3(6, -0.5f), typeof(StrechableLava));
		lava.groundInsteadLava = Ground(lava.gameObject, new Vector3(6, 0), 12);

		var slopes = Prefab("Chunks/SlopesDown", typeof(SlopesDownChunk)).GetComponent<SlopesDownChunk>();
		Ends(slopes.gameObject, 12, out slopes.begin, out slopes.end);
		slopes.noSpikes = Enumerable.Range(0, 3).Select(i => Ground(slopes.gameObject, new Vector3(2 + 4 * i, -i), 4)).ToArray();
		slopes.spikes = Enumerable.Range(0, 3).Select(i => Add(slopes.gameObject, "Spikes" + i, new Vector3(2 + 4 * i, -i))).ToArray();

		var pillars = Prefab("Chunks/Pillars", typeof(PillarsChunk)).GetComponent<PillarsChunk>();
		Ends(pillars.gameObject, 0, out pillars.begin, out pillars.end);
		pillars.maxPillars = 3;
		pillars.minRepeatRate = 2.5f;
		pillars.maxRepeatRate = 4;
		// The pillar and the platform prefabs are the hazards' (issue 8).
		pillars.segments = new[] { "Pillars/Pillar" };

		var platforms = Prefab("Chunks/UnstablePlatforms", typeof(UnstablePlatformsChunk)).GetComponent<UnstablePlatformsChunk>();
		Ends(platforms.gameObject, 0, out platforms.begin, out platforms.end);
		platforms.minLength = 2;
		platforms.maxLength = 5;
		platforms.minRift = 1;
		platforms.maxRift = 2.5f;
		platforms.minHeight = -1;
		platforms.maxHeight = 1;
		platforms.headsUpGeneration = 16;
		platforms.minMeltTime = 1;
		platforms.maxMeltTime = 3;
		platforms.platformPrefab = "UnstablePlatforms/Platform";
		platforms.decoPrefab = "Levels/PlatformDeco";
		platforms.coinPrefab = "Levels/PlatformCoin";
		platforms.decos = new List<GameObject>();
		Prefab("Levels/PlatformDeco");
		Prefab("Levels/PlatformCoin");

		// The ground below the chunks and what stands on it or in it.
		var filler = Prefab("Levels/Filler", typeof(SpriteRenderer), typeof(GroundFiller), typeof(BoxCollider2D));
		filler.GetComponent<GroundFiller>().view = filler.GetComponent<SpriteRenderer>();
		Box(filler, "Filler", Vector2.one, new Vector2(0, 0.5f), false);
		var groundBg = Prefab("Levels/GroundBg", typeof(GroundedBg)).GetComponent<GroundedBg>();
		groundBg.hitLayerName = "Ground";
		Ends(groundBg.gameObject, 3, out groundBg.begin, out groundBg.end);
		groundBg.begin.localPosition = new Vector3(-1.5f, 0);
		groundBg.end.localPosition = new Vector3(1.5f, 0);
		foreach (var deco in new[] { "Levels/InGroundDeco", "Levels/InGroundStone" }) {
			var inground = Prefab(deco, typeof(IngroundFiller), typeof(BoxCollider2D)).GetComponent<IngroundFiller>();
			inground.badLayer = "Ground";
			inground.goodLayer = "Filler";
			inground.col2d = Box(inground.gameObject, "Decoration", Vector2.one, Vector2.zero, true);
		}

		// The level's background: parallax tiles, sun, cloud, and the spawners of fireflies and flyers.
		var background = Prefab("Levels/Background", typeof(ParallaxLayer));
		var layer = background.GetComponent<ParallaxLayer>();
		layer.movementRatio = 0.5f;
		var art = ScriptableObject.CreateInstance<SVGAsset>();
		art.bounds = new Bounds(Vector3.zero, new Vector3(20, 10));
		layer.tiles = Enumerable.Range(0, 3).Select(i => Add(background, "Tile" + i, Vector3.zero, typeof(SVGRenderer)).GetComponent<SVGRenderer>()).ToArray();
		foreach (var tile in layer.tiles) tile.vectorGraphics = art;
		Add(background, "Sun", Vector3.zero, typeof(BackgroundSun)).GetComponent<BackgroundSun>().heightRange = new Vector2(2, 4);
		var cloud = Add(background, "Cloud", Vector3.zero, typeof(BackgorundCloud)).GetComponent<BackgorundCloud>();
		cloud.moveFracX = 0.5f;
		cloud.minY = 3;
		cloud.maxY = 5;
		var fireflies = Add(background, "FireFlies", Vector3.zero, typeof(FireFlySpawner)).GetComponent<FireFlySpawner>();
		fireflies.minSpawnInt = 0.5f;
		fireflies.maxSpawnInt = 2;
		fireflies.maxSpawnX = 8;
		fireflies.minSpawnY = 1;
		fireflies.maxSpawnY = 5;
		var flyers = Add(background, "Flyers", Vector3.zero, typeof(ToucanSpawner)).GetComponent<ToucanSpawner>();
		flyers.offsetX = 12;
		flyers.minY = 3;
		flyers.maxY = 6;
		flyers.minTime = 1;
		flyers.maxTime = 3;
		flyers.flyerName = "Effects/Toucan";

		// The special effects (the coin gain's prefab is the coins', issue 4).
		var firefly = Prefab("Effects/FireFly", typeof(FireFly)).GetComponent<FireFly>();
		firefly.minTime = 2;
		firefly.maxTime = 4;
		firefly.minScale = 0.5f;
		firefly.maxScale = 1;
		firefly.minPoints = 3;
		firefly.maxPoints = 6;
		firefly.minDistance = 0.5f;
		firefly.maxDistance = 2;
		Prefab("Effects/Hit", typeof(ParticleSystem));
		var splash = Prefab("Effects/Splash", typeof(LiquidSplash)).GetComponent<LiquidSplash>();
		splash.big = Add(splash.gameObject, "Big", Vector3.zero, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		splash.small = Add(splash.gameObject, "Small", Vector3.zero, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		splash.time = 0.5f;
		splash.height = 1;
		splash.initSmallScale = 1;
		var toucan = Prefab("Effects/Toucan", typeof(SkeletonAnimation), typeof(Toucan)).GetComponent<Toucan>();
		toucan.skeleton = toucan.GetComponent<SkeletonAnimation>();
		toucan.minSpeed = 2;
		toucan.maxSpeed = 4;
		toucan.minScale = 0.8f;
		toucan.maxScale = 1.2f;
		toucan.destroyOffset = 15;

		var relic = Prefab("Levels/Relic", typeof(Relic), typeof(RelicAnimation), typeof(BoxCollider2D)).GetComponent<Relic>();
		relic.relicAnimation = relic.GetComponent<RelicAnimation>();
		Box(relic.gameObject, null, Vector2.one, Vector2.zero, true);

		// The older map generation's chunks: plain start and end points, no colliders.
		foreach (var (path, width) in new[] { ("Map/Start", 6f), ("Map/End", 6f), ("Map/Plain", 8f), ("Map/Wide", 16f) }) {
			var c = Prefab(path, typeof(Chunk)).GetComponent<Chunk>();
			c.start = Add(c.gameObject, "Start", new Vector3(-width / 2, 0)).transform;
			c.end = Add(c.gameObject, "End", new Vector3(width / 2, 0)).transform;
		}
	}

	static GameObject Prefab(string path, params Type[] types) {
		var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), types);
		// Kept inactive, so a copy wakes only when the game activates it.
		go.SetActive(false);
		Resources.Register(path, go);
		return go;
	}

	static GameObject Add(GameObject parent, string name, Vector3 at, params Type[] types) {
		var go = Scene.Add(name, parent.transform, types);
		go.transform.localPosition = at;
		return go;
	}

	static void Ends(GameObject go, float width, out Transform begin, out Transform end) {
		begin = Add(go, "Begin", Vector3.zero).transform;
		end = Add(go, "End", new Vector3(width, 0)).transform;
	}

	static T Segment<T>(string path, float width) where T : Segment {
		var segment = Prefab(path, typeof(T)).GetComponent<T>();
		Ends(segment.gameObject, width, out segment.begin, out segment.end);
		return segment;
	}

	static BoxCollider2D Box(GameObject go, string layer, Vector2 size, Vector2 offset, bool trigger) {
		var box = go.GetComponent<BoxCollider2D>() ?? go.AddComponent<BoxCollider2D>();
		if (layer != null) go.layer = LayerMask.NameToLayer(layer);
		box.size = size;
		box.offset = offset;
		box.isTrigger = trigger;
		return box;
	}

	// Solid ground whose top is at the object's y, centred on its x.
	static GameObject Ground(GameObject parent, Vector3 at, float width, float depth = 1) {
		var go = Add(parent, "Ground", at);
		Box(go, "Ground", new Vector2(width, depth), new Vector2(0, -depth / 2), false);
		return go;
	}

	// A place where a coin from the pool may show, special (with bonus coins) at the series probability.
	static void Coin(GameObject parent, Vector3 at, float probability, float seriesProbability) {
		var rule = Add(parent, "Coin", at, typeof(CoinAppearRule)).GetComponent<CoinAppearRule>();
		rule.coinPrefab = "Coins/Coin";
		rule.probability = probability;
		rule.seriesProbability = seriesProbability;
	}

	// A trigger across the level at x that shows the tutorial as the hero enters it (y is the ground's top).
	internal static void Tutorial(Transform parent, TutorialNames tutorial, float x, float y) {
		var go = Add(parent.gameObject, tutorial + "Tutorial", new Vector3(x, y + 3), typeof(TutorialTrigger));
		go.GetComponent<TutorialTrigger>().tutorial = tutorial;
		Box(go, null, new Vector2(1, 6), Vector2.zero, true);
	}

	// The zone where the player is on the segment (no relics are dropped over it); scaled by the segment.
	static Transform Zone(GameObject parent) {
		var go = Add(parent, "InfluenceZone", Vector3.zero);
		Box(go, "Influence Zone", Vector2.one, Vector2.zero, true);
		return go.transform;
	}

	// A rope hanging from 6 units up: one swinging part that catches the player, with its drop point.
	static RopeSwingControl Rope(GameObject parent) {
		var rope = Add(parent, "Liane", new Vector3(0, 6), typeof(RopeSwingControl), typeof(Rigidbody2D)).GetComponent<RopeSwingControl>();
		rope.body = rope.GetComponent<Rigidbody2D>();
		rope.body.bodyType = RigidbodyType2D.Kinematic;
		rope.swingTime = 1;
		rope.swingInitAngle = 40;
		rope.ropeTime = 3;
		rope.catchPoint = Add(rope.gameObject, "CatchPoint", Vector3.zero).transform;
		var part = Add(rope.gameObject, "Part", Vector3.zero, typeof(RopeSwingAnim), typeof(RopeCathTrigger));
		Box(part, null, new Vector2(0.3f, 4), new Vector2(0, -2), false);
		part.GetComponent<RopeCathTrigger>().control = rope;
		rope.parts = new[] { part.GetComponent<RopeSwingAnim>() };
		rope.dropPoints = new[] { Add(part, "DropPoint", new Vector3(0, -4)).transform };
		return rope;
	}

	// A crumbling platform of five one-unit blocks, with its ground and the trigger that notices a landing.
	static UnstablePlatform Platform(GameObject go) {
		var platform = go.AddComponent<UnstablePlatform>();
		platform.fallTimeToStableTimeRatio = 0.3f;
		platform.ground = Box(go, "Ground", new Vector2(5, 1), new Vector2(2.5f, -0.5f), false);
		var landed = Add(go, "LandedOn", new Vector3(2.5f, 0.25f), typeof(PlatformLandedOn));
		Box(landed, null, new Vector2(5, 0.5f), Vector2.zero, true);
		platform.landedOn = landed.GetComponent<PlatformLandedOn>();
		platform.segments = Enumerable.Range(0, 5).Select(i => {
			var block = Add(go, "Block" + i, Vector3.zero, typeof(UnstablePlatformBlock), typeof(ParticleSystem)).GetComponent<UnstablePlatformBlock>();
			Ends(block.gameObject, 0.5f, out block.begin, out block.end);
			block.begin.localPosition = new Vector3(-0.5f, 0);
			block.sprite = Add(block.gameObject, "Sprite", Vector3.zero, typeof(SVGRenderer)).GetComponent<SVGRenderer>();
			block.breaking = block.GetComponent<ParticleSystem>();
			return block;
		}).ToArray();
		return platform;
	}
}

// The tutorial level's prefabs show each tutorial where the level first asks for it, as the walking one shows.
public class TutorialTrigger : MonoBehaviour {
	public TutorialNames tutorial;

	void OnTriggerEnter2D(Collider2D other) {
		var tutorials = Tutorials.Instance;
		if (other.tag == "Player" && tutorials.ShouldShow(tutorial) && Levels.Instance.IsLevelTutorial()) {
			tutorials.Show(tutorial);
			tutorials.SaveShown(tutorial);
		}
	}
}

// What the start shows of the level: its name, flavour, chunks, segments, length and dropped relics.
public class LevelLabel : MonoBehaviour {
	void LateUpdate() {
		var chunks = Chunks.Instance;
		GetComponent<Text>().text = !chunks.doGenerate ? "no level" :
			"level " + Levels.Instance.currentLevel + " " + chunks.currentLevel.name.ToUpper() + ": "
			+ chunks.chunks.Count + " chunks, " + chunks.chunks.OfType<CompositeChunk>().Sum(c => c.segments.Count) + " segments, length "
			+ chunks.levelLength.ToString("0.0") + ", relics " + Relics.Instance.relicContainer.transform.childCount;
	}
}

// Stands in for the state machine's call of a command (the engine's state machines call methods).
public class CommandAction : HutongGames.PlayMaker.FsmStateAction {
	public Command command;

	public override void OnEnter() {
		command.Execute();
		Finish();
	}
}
