/*
 * Checks level generation. Chunks lays CompositeChunks end to end from a level's chunk list, each
 * built from pooled segments, and adds ground fillers, background and relics; when generation
 * stops, the pool takes everything back. Several tests pull prefabs from ObjectPool by path,
 * activate them, call Build with a chunk index and then TearDown to return the parts. Layout turns
 * a generated level into strings of prefab path and x position, so two runs can be compared
 * exactly. Other tests cover coins taken from chunks and segments, the corridor level, special
 * effects and the separate Map generator.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelsTests {
	static Chunks chunks => Chunks.Instance;

	/// <summary>
	/// x is formatted to two decimals so that the same layout gives equal strings; only
	/// CompositeChunks contribute.
	/// </summary>
	static string[] Layout() =>
		chunks.chunks.OfType<CompositeChunk>().SelectMany(c => c.segments.Select(s => s.GetComponent<PrefabLink>().prefabPath + "@" + s.transform.position.x.ToString("0.00"))).ToArray();

	[Fact]
	public void StartingTheLevelsLaysChunksEndToEndWithGroundBackgroundAndRelics() {
		TestScene.Build();
		SlideboyPrefs.passedTutorialLevel = true;
		TestScene.StartRun();

		Assert.Equal(1, Levels.Instance.currentLevel);
		// The run uses the first level, with its first and last chunk descriptions at the two
		// ends.
		Assert.Same(chunks.levels[0], chunks.currentLevel);
		var built = chunks.chunks.Cast<CompositeChunk>().ToList();
		Assert.Same(chunks.currentLevel.first, built[0].description);
		Assert.Same(chunks.currentLevel.last, built.Last().description);
		// The first chunk starts at x 0, and each chunk's begin sits exactly on the previous
		// chunk's end.
		Assert.Equal(0f, built[0].begin.position.x);
		for (int i = 1; i < built.Count; i++) {
			Assert.Equal(built[i - 1].end.position, built[i].begin.position);
			// Each segment begins where the one before it ends.
			var segments = built[i].segments;
			for (int s = 1; s < segments.Count; s++) Assert.Equal(segments[s - 1].end.position.x, segments[s].begin.position.x, 3);
		}
		// Enough chunks are laid to cover the current level's length, and generation reports
		// itself finished.
		Assert.True(chunks.GetLength() >= Levels.Instance.GetLengthForCurrentLevel());
		Assert.True(chunks.finishedMakingLevel);
		// There is one ground filler per chunk and a single parallax layer.
		Assert.Equal(built.Count, chunks.fillers.GetComponentsInChildren<GroundFiller>().Length);
		Assert.Single(chunks.backgroundContainer.GetComponentsInChildren<ParallaxLayer>());
		// The camera may follow the hero to the level's end.
		Assert.Equal(built.Last().end.position.x - 6, CamControl.Instance.maxX, 3);

		// The level's start movie drops its relics.
		var relics = Relics.Instance.relicContainer.GetComponentsInChildren<Relic>();
		Assert.NotEmpty(relics);
		var range = chunks.RangeForRelicDrop();
		// Every dropped relic lies within the chunks' drop range.
		foreach (var relic in relics) Assert.InRange(relic.transform.position.x, range.min, range.max);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ALevelIsLaidOutTheSameWayAgainAndStoppingPutsEverythingBack() {
		TestScene.Build();
		SlideboyPrefs.passedTutorialLevel = true;
		TestScene.StartRun();
		var first = Layout();
		var segments = chunks.chunks.OfType<CompositeChunk>().SelectMany(c => c.segments).ToList();

		// Stopped once the start movie gives the hero to the player (who may then forfeit).
		TestScene.Do("wait 2.5", "click StopLevels", "wait 0.1");
		Assert.Empty(chunks.chunks);
		Assert.False(chunks.doGenerate);
		Assert.All(segments, s => Assert.False(s.gameObject.activeSelf));
		Assert.All(segments, s => Assert.Same(ObjectPool.Instance.transform, s.transform.parent));
		Assert.Equal(0, chunks.fillers.transform.childCount);

		// After a forfeit with the back key, a new run lays the same prefabs at the same x
		// positions.
		TestScene.Do("key Cancel", "wait 1");
		TestScene.StartRun();
		Assert.Equal(first, Layout());
	}

	[Fact]
	public void TheFirstLevelOfTheTutorialHeroIsTheTutorialChunk() {
		TestScene.Build();
		Assert.Equal(HeroDifficulty.BRUTAL, Heroes.Instance.current.difficulty);
		TestScene.StartRun();
		// Without the tutorial passed, the starting hero's first level is Start, Tutorial and End.
		Assert.Equal(new[] { "Start", "Tutorial", "End" }, chunks.chunks.Cast<CompositeChunk>().Select(c => c.description.name));
	}

	[Fact]
	public void ACoinTakenInARunCountsAndTheSpecialOneSendsBonusCoins() {
		string data = TestScene.Build();
		TestScene.StartRun();
		TestScene.Do("wait 2");
		var coins = Coins.Instance;
		var hero = PlayerControl.Instance.playerMover.transform;
		// Playing checks whether any source under Sounds is playing the clip's first variant.
		bool Playing(SoundClip clip) => Sounds.Instance.GetComponentsInChildren<AudioSource>().Any(s => s.isPlaying && s.clip == clip.clips[0]);
		// A normal coin is picked so that the special one stays for later.
		var coin = coins.activeCoins.First(c => !c.color.isSpecial);
		// Moving the hero onto the coin collects it.
		hero.position = coin.transform.position;
		TestScene.Do("wait 0.1");
		Assert.Equal(1, (int)coins.coinsInSession);
		Assert.Equal(1, (int)coins.coinsTotal);
		var counters = new[] { "CoinsThisGame", "CoinsTotal", "CoinsBeforeThisGame" }.Select(n => Host.Find(n).GetComponent<UnityEngine.UI.Text>().text);
		// The counters read 1 for this game, 1 in total and 0 before this game.
		Assert.Equal(new[] { "1", "1", "0" }, counters);
		Assert.True(Playing(Sounds.Instance.regularCoin));
		TestScene.Do("wait 0.5");
		// Half a second later the taken coin has left the active list.
		Assert.DoesNotContain(coin, coins.activeCoins);

		// The level's end holds the special coin: it counts too and sends five bonus coins along a path.
		var special = coins.activeCoins.Single(c => c.color.isSpecial);
		int shown = coins.activeCoins.Count;
		hero.position = special.transform.position;
		TestScene.Do("wait 0.1");
		Assert.Equal(2, (int)coins.coinsInSession);
		Assert.True(Playing(Sounds.Instance.specialCoin));
		// Five bonus coins join the active list.
		Assert.Equal(shown + 5, coins.activeCoins.Count);

		// The run's coins are saved only when the run ends (the back key forfeits it).
		Assert.Equal(0, SlideboyPrefs.coins);
		TestScene.Do("key Cancel", "wait 0.5");
		int total = (int)coins.coinsTotal;
		// The saved total holds at least the two coins taken, and it shows in the host's data
		// after the rebuild.
		Assert.True(total >= 2);
		TestScene.Build(data);
		Assert.Contains("coins " + total, Host.Show());
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ASpawnedCoinTakenShowsOnItsSpawnAgainWhenItsSegmentIsUsedAgain() {
		TestScene.Build();
		TestScene.Do("wait 0.1");
		Coins.Instance.StartCoins();
		var segment = ObjectPool.Instance.GetObject("Segments/JungleBonus");
		var spawn = segment.GetComponentInChildren<CoinSpawn>(true);
		// With probability 1 the roll always gives a coin.
		spawn.probability = 1;
		segment.SetActive(true);
		PlayerControl.Instance.playerMover.transform.position = spawn.transform.position;
		TestScene.Do("wait 1");
		Assert.Equal(1, (int)Coins.Instance.coinsInSession);
		// PutBack returns the segment, and the pool hands the same object out again, so its spawn
		// must show the taken coin again when reactivated at a new x.
		segment.PutBack();
		Assert.Same(segment, ObjectPool.Instance.GetObject("Segments/JungleBonus"));
		segment.transform.position = new Vector3(30, 0);
		segment.SetActive(true);
		Assert.True(spawn.coin.activeInHierarchy);
		Assert.Equal(spawn.transform.position, spawn.coin.transform.position);
	}

	[Fact]
	public void ACoinPlaceShowsACoinOnlyAsItsRollSaysAndLeavesOneItGaveBackToItsNewPlace() {
		TestScene.Build();
		TestScene.Do("wait 0.1");
		Coins.Instance.StartCoins();
		GameObject Place(float x) => EnemiesTests.Place("Simple", x);
		var hero = PlayerControl.Instance.playerMover.transform;
		// The first place shows coins from its rules; taking the first coin sends it back to the
		// pool.
		var first = Place(0);
		var rules = first.GetComponentsInChildren<CoinAppearRule>();
		var coin = rules[0].coin;
		hero.position = coin.transform.position;
		TestScene.Do("wait 1");
		hero.position = new Vector3(1, 0.5f);
		// Taken, the coin went back to the pool, and the next place to show a coin got it.
		var second = Place(20);
		Assert.Contains(second.GetComponentsInChildren<CoinAppearRule>(), r => r.coin == coin);
		var holder = coin.transform.parent;
		// Put back and placed again, the first place shows every rule's coin, while the coin the
		// second place took keeps its new holder.
		first.PutBack();
		Assert.Same(first, Place(0));
		Assert.Same(holder, coin.transform.parent);
		Assert.All(rules, r => Assert.True(r.coin.activeInHierarchy));

		// Used again where the roll gives no coin, the place shows none.
		first.PutBack();
		// With probability 0 every roll fails.
		foreach (var r in rules) r.probability = 0;
		Place(0);
		Assert.All(rules, r => Assert.False(r.coin.activeInHierarchy));
		Assert.Equal(3, Coins.Instance.activeCoins.Count);
	}

	[Fact]
	public void TheCorridorIsItsOneChunk() {
		TestScene.Build();
		// A level transition followed by generation picks the corridor level, laid as one chunk of
		// three segments.
		Levels.Instance.LevelTransition();
		chunks.StartGenerating();
		TestScene.Do("wait 0.1");
		Assert.Same(chunks.levelCorridor, chunks.currentLevel);
		Assert.Single(chunks.chunks);
		Assert.Equal(3, ((CompositeChunk)chunks.chunks[0]).segments.Count);
	}

	[Fact]
	public void GetChunkGivesEveryChunkOncePerPass() {
		TestScene.Build();
		var level = chunks.levels[0];
		// Indices 0 to n-1 give each chunk once in some order, compared sorted by name; indices n
		// to 2n-1 give each chunk again.
		var pass = Enumerable.Range(0, level.chunks.Length).Select(i => level.GetChunk(i)).ToList();
		Assert.Equal(level.chunks.OrderBy(c => c.name), pass.OrderBy(c => c.name));
		var next = Enumerable.Range(level.chunks.Length, level.chunks.Length).Select(i => level.GetChunk(i)).ToList();
		Assert.Equal(level.chunks.OrderBy(c => c.name), next.OrderBy(c => c.name));
	}

	[Fact]
	public void UnstablePlatformsChunkBuildsItsPlatformsAndPutsThemBack() {
		TestScene.Build();
		var go = ObjectPool.Instance.GetObject("Chunks/UnstablePlatforms");
		go.SetActive(true);
		TestScene.Do("wait 0.1");
		var chunk = go.GetComponent<UnstablePlatformsChunk>();
		chunk.Build(1);
		Assert.NotEmpty(chunk.platforms);
		// x tracks where the previous platform ends, localPosition plus nowWidth times
		// segmentWidth: a platform at 2 with width 3 and segment width 1 ends at 5, so the next
		// one may not start before 5.
		float x = 0;
		foreach (var platform in chunk.platforms) {
			Assert.True(platform.nowWidth >= 1);
			// A platform's active segments match its nowWidth.
			Assert.Equal(platform.nowWidth, platform.segments.Count(b => b.gameObject.activeSelf));
			Assert.True(platform.transform.localPosition.x >= x);
			x = platform.transform.localPosition.x + platform.nowWidth * platform.segmentWidth;
		}
		// The chunk's end lies at or after the end of the last platform.
		Assert.True(chunk.end.localPosition.x >= x);
		var platforms = chunk.platforms.ToList();
		var decos = chunk.decos.ToList();

		// TearDown empties both lists and deactivates every platform and deco.
		chunk.TearDown();
		Assert.Empty(chunk.platforms);
		Assert.Empty(chunk.decos);
		Assert.All(platforms, p => Assert.False(p.gameObject.activeSelf));
		Assert.All(decos, d => Assert.False(d.activeSelf));
	}

	[Fact]
	public void SpecialEffectsComeFromThePoolAndGoBack() {
		TestScene.Build();
		SlideboyPrefs.passedTutorialLevel = true;
		TestScene.StartRun();
		TestScene.Do("wait 3");
		var effects = SpecialEffects.Instance;
		// The background's spawners have sent fireflies and flyers.
		Assert.NotEmpty(effects.GetComponentsInChildren<FireFly>());
		Assert.NotEmpty(effects.GetComponentsInChildren<Toucan>());
		effects.AddSplash(new Vector2(3, 0));
		effects.AddHitEffect(new Vector2(4, 1));
		var splash = effects.GetComponentInChildren<LiquidSplash>();
		Assert.Equal(new Vector3(3, 0), splash.transform.position);
		Assert.Same(chunks.currentLevel.splashParticle, splash.big.sprite);
		TestScene.Do("wait 2");
		Assert.False(splash.gameObject.activeSelf);
		Assert.Single(effects.GetComponentsInChildren<ParticleSystem>());

		effects.Clear();
		Assert.Equal(0, effects.transform.childCount);
	}

	[Fact]
	public void TheOtherChunkKindsGrowHarderWithTheChunkIndex() {
		TestScene.Build();
		T Chunk<T>(string path) where T : AbstractChunk {
			var go = ObjectPool.Instance.GetObject(path);
			go.SetActive(true);
			return go.GetComponent<T>();
		}
		var lava = Chunk<ObstacleAndLavaChunk>("Chunks/ObstacleAndLava");
		// At index 0 the chunk has no obstacles and no lava, only plain ground; from index 1 the
		// basic obstacles show, and exactly one of lava or ground does.
		lava.Build(0);
		Assert.False(lava.obstaclesBasic.activeSelf || lava.obstaclesAdvanced.activeSelf || lava.lava.activeSelf);
		Assert.True(lava.groundInsteadLava.activeSelf);
		lava.Build(1);
		Assert.True(lava.obstaclesBasic.activeSelf);
		Assert.NotEqual(lava.lava.activeSelf, lava.groundInsteadLava.activeSelf);

		var slopes = Chunk<SlopesDownChunk>("Chunks/SlopesDown");
		// At index 0 only the spike-free pieces show; at index 2 the first spike replaces its
		// plain piece.
		slopes.Build(0);
		Assert.All(slopes.noSpikes, g => Assert.True(g.activeSelf));
		Assert.All(slopes.spikes, g => Assert.False(g.activeSelf));
		slopes.Build(2);
		Assert.True(slopes.spikes[0].activeSelf);
		Assert.False(slopes.noSpikes[0].activeSelf);

		var pillars = Chunk<PillarsChunk>("Chunks/Pillars");
		pillars.Build(5);
		// At index 5 between 1 and maxPillars pillars are built, and the chunk ends where the last
		// pillar ends.
		Assert.InRange(pillars.pillars.Count, 1, pillars.maxPillars);
		Assert.Equal(pillars.pillars.Last().end.position, pillars.end.position);
		var used = pillars.pillars.ToList();
		pillars.TearDown();
		Assert.Empty(pillars.pillars);
		Assert.All(used, p => Assert.False(p.gameObject.activeSelf));
	}

	[Fact]
	public void TheOlderMapGenerationLaysItsChunksFromStartToEnd() {
		TestScene.Build();
		TestScene.Do("wait 0.1");
		// The Map object lays its own chain of 3 to 5 chunks, Start first and End last, each
		// starting where the previous one ends.
		var map = GameObject.Find("Map");
		var placed = map.GetComponentsInChildren<Chunk>();
		Assert.InRange(placed.Length, 3, 5);
		Assert.Equal("Map/Start", placed[0].GetComponent<PrefabLink>().prefabPath);
		Assert.Equal("Map/End", placed.Last().GetComponent<PrefabLink>().prefabPath);
		Assert.Equal(map.transform.position, placed[0].transform.position);
		for (int i = 1; i < placed.Length; i++) Assert.Equal(placed[i - 1].end.position, placed[i].start.position);
	}

	[Fact]
	public void ACompositeChunkTakesItsSegmentCountsAndAvoidsRepeatsWhenAsked() {
		TestScene.Build();
		var flat = chunks.levels[0].chunks.First(c => c.name == "Flat");
		for (int index = 0; index < 5; index++) {
			var go = ObjectPool.Instance.GetObject(chunks.chunkPrefab);
			go.SetActive(true);
			var chunk = go.GetComponent<CompositeChunk>();
			// Each index builds Flat from pooled segments.
			chunk.Build(flat, index);
			var names = chunk.segments.Select(seg => seg.GetComponent<PrefabLink>().prefabPath).ToList();
			// The segment count lies within the min and max of the description's first segment
			// entry.
			Assert.InRange(names.Count, flat.segments[0].minCount, flat.segments[0].maxCount);
			// No segment prefab repeats back to back.
			for (int i = 1; i < names.Count; i++) Assert.NotEqual(names[i - 1], names[i]);
			// Each segment is 8 units long, so three segments put the end at 24.
			Assert.Equal(8f * names.Count, chunk.end.localPosition.x);
			Assert.Equal(0f, chunk.BottomPosition());
			var used = chunk.segments.ToList();
			chunk.TearDown();
			Assert.Empty(chunk.segments);
			Assert.All(used, seg => Assert.False(seg.gameObject.activeSelf));
		}
	}
}
