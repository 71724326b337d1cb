/*
 * Exercises the run's hazards and enemies in built scenes: Place puts pooled segments in the
 * world, StartLevel starts whole runs on a TEST level, and the hero is moved by setting its
 * transform before frames run through TestScene.Do waits. Outcomes are read from singletons such
 * as Fail.isFinished, HurryUppers, Chaser, Tremors and Enemies, and shown texts from Host.Show.
 * Cheats.invulnerability and HeroMovieControl.controlledByMovie are switched to keep the hero
 * alive or to check what they hold back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemiesTests {
	/// <summary>
	/// The player's mover; tests move the hero by setting this transform directly and then letting
	/// frames run.
	/// </summary>
	static Player Hero => PlayerControl.Instance.playerMover;

	// One of the scene's hazard segments, placed at x.
	internal static GameObject Place(string segment, float x) {
		// Taken from the pool under "Segments/", placed at (x, 0) and activated; the caller gets
		// the active copy.
		var go = ObjectPool.Instance.GetObject("Segments/" + segment);
		go.transform.position = new Vector3(x, 0);
		go.SetActive(true);
		return go;
	}

	// Starts the levels on the TEST cheat's level made of the named hazard chunks.
	static void StartLevel(params string[] chunks) {
		// The TEST setting makes the run build Cheats.testLevel, a copy of the first level, so
		// changing its chunks leaves Chunks.levels[0] untouched. Names not found among
		// EnemiesScene.HazardChunks are dropped without error.
		Cheats.Instance.levelsToGenerate = LevelsToGenerate.TEST;
		Cheats.Instance.testLevel = Object.Instantiate(Chunks.Instance.levels[0]);
		Cheats.Instance.testLevel.chunks = EnemiesScene.HazardChunks.Where(c => chunks.Contains(c.name)).ToArray();
		TestScene.StartRun();
		// The start movie walks the hero in first.
		for (int i = 0; i < 100 && HeroMovieControl.Instance.controlledByMovie; i++) TestScene.Do("wait 0.1");
		// If the movie still holds the hero after 100 waits of 0.1 s, the start fails here.
		Assert.False(HeroMovieControl.Instance.controlledByMovie);
	}

	/// <summary>
	/// With the Chaser off and invulnerability on, only the hurry-upper acts while the hero stands
	/// on chunk 1. The warning and the HURRY UP text are absent 0.1 s before the countdown ends and
	/// present 1.4 s after it, with javelins in the spawns container. Executing the scene's
	/// HurryUpperStopCommand clears both within 0.1 s.
	/// </summary>
	[Fact]
	public void LingeringOnAChunkBringsTheWarningAndJavelinsUntilStopped() {
		TestScene.Build();
		StartLevel("Spikes");
		Chaser.Instance.Deactivate();
		Cheats.Instance.invulnerability = true;
		var chunk = Chunks.Instance.chunks[1];
		Hero.transform.position = chunk.begin.position + new Vector3(1, 0.5f);
		// activeHurryUppers is keyed by chunk; the cast throws if chunk 1's hurry-upper is of
		// another kind.
		var upper = (HurryUpperFallingProjectiles)HurryUppers.Instance.activeHurryUppers[chunk];
		// 2 s a segment, times 2 / sqrt(level) below level 4.
		Assert.Equal(4 / Mathf.Sqrt(Levels.Instance.currentLevel), upper.countDown, 3);
		// Invariant formatting keeps a dot as the decimal mark in the wait command, whatever the
		// current culture.
		TestScene.Do(System.FormattableString.Invariant($"wait {upper.countDown - 0.1f}"));
		Assert.False(HurryUppers.Instance.warningObject.showing);
		Assert.Null(GameObject.Find("Danger"));
		TestScene.Do("wait 1.5");
		Assert.True(HurryUppers.Instance.warningObject.showing);
		Assert.Contains("text DangerText: HURRY UP!", Host.Show());
		var spawns = HurryUppers.Instance.hurryUpperSpawnsContainer;
		Assert.NotEmpty(spawns.GetComponentsInChildren<HurryUpperJavelin>());

		GameObject.Find("HurryUpperStopCommand").GetComponent<Command>().Execute();
		TestScene.Do("wait 0.1");
		Assert.Empty(spawns.GetComponentsInChildren<HurryUpperJavelin>());
		Assert.False(HurryUppers.Instance.warningObject.showing);
		Assert.Empty(Debug.errors);
	}

	/// <summary>
	/// Only the PLATFORMER view is switched on, with no run started. GO! is absent at 4.9 s, shown
	/// at 5.1 s and gone again 2 s later.
	/// </summary>
	[Fact]
	public void GoSignShowsAfterThreeSecondsWithoutProgressForTwoSeconds() {
		TestScene.Build();
		ViewSwitcher.Instance.SwitchView(ViewNames.PLATFORMER);
		TestScene.Do("wait 4.9");
		Assert.DoesNotContain("GO!", Host.Show());
		TestScene.Do("wait 0.2");
		Assert.Contains("text GoSignText: GO!", Host.Show());
		TestScene.Do("wait 2");
		Assert.DoesNotContain("GO!", Host.Show());
	}

	/// <summary>
	/// start is read from the first upper but also checked against the second, so both chunks'
	/// countdowns must begin equal. Standing on chunk 2 for a second lowers only its upper, by 1 to
	/// within one decimal place; once the hero is moved off every chunk to (-5, 5), that count
	/// holds.
	/// </summary>
	[Fact]
	public void HurryUpperCountsDownOnlyWhileThePlayerIsOnItsChunk() {
		TestScene.Build();
		StartLevel("Spikes");
		var chunks = Chunks.Instance.chunks;
		var uppers = new[] { 1, 2 }.Select(i => (HurryUpperFallingProjectiles)HurryUppers.Instance.activeHurryUppers[chunks[i]]).ToArray();
		float start = uppers[0].countDown;
		Hero.transform.position = chunks[2].begin.position + new Vector3(1, 0.5f);
		TestScene.Do("wait 1");
		Assert.Equal(start, uppers[0].countDown);
		Assert.Equal(start - 1, uppers[1].countDown, 1);
		Hero.transform.position = new Vector3(-5, 5);
		TestScene.Do("wait 1");
		Assert.Equal(start - 1, uppers[1].countDown, 1);
	}

	[Fact]
	public void ChaserFollowsTheTrailAndKillsAtItsKillDistance() {
		TestScene.Build();
		// On from the run's start: it comes from behind while the hero stands, its bar and warning following.
		StartLevel("Spikes");
		var chaser = Chaser.Instance.chaserObject;
		Assert.True(chaser.activeSelf);
		// The chaser starts between x -9 and 2 units behind the hero.
		Assert.InRange(chaser.transform.position.x, -9f, Hero.transform.position.x - 2);
		Assert.Equal(Chaser.Instance.ChaserBarFrac(), GameObject.Find("ChaserFill").GetComponent<Image>().fillAmount, 2);
		Assert.DoesNotContain("DANGER!", Host.Show());
		// Its head start outlasts the start movie: it keeps its safe pace a while after the player gets the hero.
		TestScene.Do("wait 2");
		// Two seconds in, the chaser still moves at its safe pace.
		Assert.Equal(Chaser.Instance.safeDDelta, Chaser.Instance.currentDDelta);
		bool danger = false;
		// Up to 10 s in 0.1 s steps; danger records whether DANGER! showed in any frame checked
		// along the way.
		for (int i = 0; i < 100 && !Fail.Instance.isFinished; i++) {
			TestScene.Do("wait 0.1");
			danger |= Host.Show().Contains("text ChaserDangerText: DANGER!");
		}
		Assert.True(danger);
		Assert.True(Fail.Instance.isFinished);
		// The kill leaves the chaser within 0.5 units of the hero.
		Assert.True(Vector3.Distance(chaser.transform.position, Hero.transform.position) <= 0.5f);

		// The run's end stops it.
		TestScene.Do("wait 1.5");
		Assert.Equal(ViewNames.GAME_OVER, ViewSwitcher.Instance.ActiveView());
		Assert.False(chaser.activeSelf);
		Assert.False(Chaser.Instance.isWorking);
		Assert.Empty(Debug.errors);
	}

	/// <summary>
	/// There is one enemy per Enemy segment, and more than one in all. After a second, each enemy
	/// lies 2 to 10 units into some segment, with 0.1 of slack each side, and the rightmost one
	/// keeps moving. Landing on it from 2 units above kills it, bounces the hero up without ending
	/// the run, and pays session coins equal to the hero's level; two seconds later the body is
	/// inactive, and StopLevels brings the count to 0.
	/// </summary>
	[Fact]
	public void EnemiesPatrolTheirSegmentsAreStompedForCoinsAndCollected() {
		TestScene.Build();
		StartLevel("Enemy");
		var segments = Chunks.Instance.chunks.OfType<CompositeChunk>().SelectMany(c => c.segments).Where(s => s.name.StartsWith("Enemy")).ToArray();
		var enemies = Enemies.Instance.enemyContainer.GetComponentsInChildren<EnemyTrigger>();
		Assert.Equal(segments.Length, Enemies.Instance.enemyCount);
		Assert.True(enemies.Length > 1);
		TestScene.Do("wait 1");
		foreach (var enemy in enemies)
			Assert.Contains(segments, s => enemy.transform.position.x >= s.transform.position.x + 1.9f && enemy.transform.position.x <= s.transform.position.x + 10.1f);
		// OrderBy then Last picks the enemy with the largest x.
		var first = enemies.OrderBy(e => e.transform.position.x).Last();
		float x = first.transform.position.x;
		TestScene.Do("wait 0.5");
		Assert.NotEqual(x, first.transform.position.x);

		Hero.transform.position = first.transform.position + Vector3.up * 2;
		TestScene.Do("wait 0.5");
		Assert.True(first.isDead);
		Assert.True(Hero.velocity.y > 0);
		Assert.False(Fail.Instance.isFinished);
		Assert.Equal(Heroes.Instance.current.GetHeroLevel(), (int)Coins.Instance.coinsInSession);
		TestScene.Do("wait 2");
		Assert.False(first.gameObject.activeSelf);

		TestScene.Do("click StopLevels");
		Assert.Equal(0, Enemies.Instance.enemyCount);
		Assert.Empty(Debug.errors);
	}

	/// <summary>
	/// Placed 0.6 left of and 0.1 below the enemy, the hero meets it from the side: the run ends,
	/// the enemy survives and plays attack on track 0, and the hero object is deactivated.
	/// </summary>
	[Fact]
	public void EnemyTouchingThePlayerFromTheSideKillsIt() {
		TestScene.Build();
		Levels.Instance.currentLevel = 1;
		Place("Enemy", 20);
		var enemy = Enemies.Instance.enemyContainer.GetComponentInChildren<EnemyTrigger>();
		TestScene.Do("wait 0.2");
		Hero.transform.position = enemy.transform.position + new Vector3(-0.6f, -0.1f);
		TestScene.Do("wait 0.5");
		Assert.True(Fail.Instance.isFinished);
		Assert.False(enemy.isDead);
		Assert.Equal("attack", enemy.GetComponent<Spine.Unity.SkeletonAnimation>().state.GetCurrent(0).Animation.Name);
		Assert.False(Hero.gameObject.activeSelf);
	}

	/// <summary>
	/// Standing on spikes placed at 0, the hero survives a second while invulnerable and 1.5 s
	/// while controlledByMovie is set, and dies within 1.5 s once both are off.
	/// </summary>
	[Fact]
	public void SpikesKillUnlessInvulnerableOrInAMovie() {
		TestScene.Build();
		Place("Spikes", 0);
		Cheats.Instance.invulnerability = true;
		Hero.transform.position = new Vector3(4, 0.5f);
		TestScene.Do("wait 1");
		Assert.False(Fail.Instance.isFinished);
		Cheats.Instance.invulnerability = false;
		HeroMovieControl.Instance.controlledByMovie = true;
		TestScene.Do("wait 1.5");
		Assert.False(Fail.Instance.isFinished);
		HeroMovieControl.Instance.controlledByMovie = false;
		TestScene.Do("wait 1.5");
		Assert.True(Fail.Instance.isFinished);
	}

	/// <summary>
	/// Both particle checks use the first particle system of the Temple's flamer. The flames burn
	/// at 0.1 s and are off by 1.6 s; the hero, moved to x 3, survives the next 0.5 s and dies
	/// within the 1.5 s after.
	/// </summary>
	[Fact]
	public void FlamesKillTheHeroInThemOnlyWhileTheyBurn() {
		TestScene.Build();
		var flames = Place("Temple", 0).GetComponentInChildren<TempleFlamerControl>().particles[0];
		Hero.transform.position = new Vector3(1.5f, 0.5f);
		TestScene.Do("wait 0.1");
		Assert.True(flames.isPlaying);
		TestScene.Do("wait 1.5");
		Assert.False(flames.isPlaying);
		Hero.transform.position = new Vector3(3, 0.5f);
		TestScene.Do("wait 0.5");
		Assert.False(Fail.Instance.isFinished);
		TestScene.Do("wait 1.5");
		Assert.True(Fail.Instance.isFinished);
	}

	/// <summary>
	/// The 3 s wait lets the camera settle, so rest is a still position. 0.4 s after placing, the
	/// stone is at y 0, tremors are running and the camera has moved, yet the hero at x 1 lives. A
	/// second later the strength is 0 and the camera is back within 0.01; moved to x 4, the hero
	/// dies within 3 s.
	/// </summary>
	[Fact]
	public void FallingPillarShakesTheCameraAndCrushesWhatIsUnderIt() {
		TestScene.Build();
		var camera = Camera.main.transform;
		Hero.transform.position = new Vector3(1, 0.5f);
		TestScene.Do("wait 3");
		Vector3 rest = camera.position;
		var stone = Place("TemplePillar", 0).GetComponentInChildren<TemplePillar>().pillar.transform;
		TestScene.Do("wait 0.4");
		// It drops to its own resting height, on the ground.
		Assert.Equal(0, stone.position.y, 3);
		Assert.True(Tremors.Instance.strength > 0);
		Assert.True(Vector3.Distance(rest, camera.position) > 1e-4f);
		Assert.False(Fail.Instance.isFinished);
		TestScene.Do("wait 1");
		Assert.Equal(0, Tremors.Instance.strength);
		Assert.True(Vector3.Distance(rest, camera.position) < 0.01f);

		Hero.transform.position = new Vector3(4, 0.5f);
		TestScene.Do("wait 3");
		Assert.True(Fail.Instance.isFinished);
	}

	/// <summary>
	/// Traced from the asserts: strength 10 given 20 units right of the camera is felt as 0, and at
	/// 7.5 units as 5. A later strength of 2 from the same spot leaves the strength at 5, so the
	/// weaker tremor does not lower the stronger one.
	/// </summary>
	[Fact]
	public void TremorsAreFeltLessFartherAwayAndTheStrongestWins() {
		TestScene.Build();
		var source = new GameObject("Source").transform;
		source.position = Camera.main.transform.position + Vector3.right * 20;
		Tremors.Instance.GiveTremors(10, source);
		Assert.Equal(0, Tremors.Instance.strength);
		source.position = Camera.main.transform.position + Vector3.right * 7.5f;
		Tremors.Instance.GiveTremors(10, source);
		Assert.Equal(5, Tremors.Instance.strength, 3);
		Tremors.Instance.GiveTremors(2, source);
		Assert.Equal(5, Tremors.Instance.strength, 3);
	}

	/// <summary>
	/// The icicle reacts to the hero's x: at 1 it stays STATIC, at 2.5 it shakes, and at 3.8 it
	/// falls. Within a second of falling it has killed the hero, and its collider is disabled.
	/// </summary>
	[Fact]
	public void IcicleShakesWhenThePlayerIsNearAndFallsOnIt() {
		TestScene.Build();
		Place("Icicle", 0);
		var icicle = GameObject.Find("Icicle").GetComponent<IcycleControl>();
		Hero.transform.position = new Vector3(1, 0.5f);
		TestScene.Do("wait 0.2");
		Assert.Equal(IcycleStates.STATIC, icicle.currentState);
		Hero.transform.position = new Vector3(2.5f, 0.5f);
		TestScene.Do("wait 0.2");
		Assert.Equal(IcycleStates.SHAKING, icicle.currentState);
		Hero.transform.position = new Vector3(3.8f, 0.5f);
		TestScene.Do("wait 0.1");
		Assert.Equal(IcycleStates.FALLING, icicle.currentState);
		TestScene.Do("wait 1");
		Assert.True(Fail.Instance.isFinished);
		Assert.False(icicle.daCollider.enabled);
	}

	/// <summary>
	/// Dropped from y 50, far from any placed ground, the hero lives 2.9 s and is dead by 3.1 s.
	/// </summary>
	[Fact]
	public void HeroFallingTooLongDies() {
		TestScene.Build();
		Hero.transform.position = new Vector3(100, 50);
		TestScene.Do("wait 2.9");
		Assert.False(Fail.Instance.isFinished);
		TestScene.Do("wait 0.2");
		Assert.True(Fail.Instance.isFinished);
	}

	[Fact]
	public void ThePiranhasWaterDrowns() {
		TestScene.Build();
		Place("Jungle", 20);
		// Over the pit, clear of the piranha's jumps.
		Hero.transform.position = new Vector3(23.6f, 2);
		TestScene.Do("wait 0.5");
		Assert.True(Fail.Instance.isFinished);
		// Exactly one active DrownedBody and no DeadBody under deadContainer shows that the
		// drowning body was left, not a DeadBody.
		Assert.Single(Fail.Instance.deadContainer.transform.Cast<Transform>(), t => t.name.StartsWith("DrownedBody") && t.gameObject.activeSelf);
		Assert.DoesNotContain(Fail.Instance.deadContainer.transform.Cast<Transform>(), t => t.name.StartsWith("DeadBody"));
	}

	/// <summary>
	/// After landing, blocks vanish from segment 0 on; two seconds later none are left, and the
	/// hero has dropped below y 2.
	/// </summary>
	[Fact]
	public void UnstablePlatformCollapsesBlockByBlockOnceLandedOn() {
		TestScene.Build();
		var platform = ObjectPool.Instance.GetObject(EnemiesScene.UnstablePlatformPrefab).GetComponent<UnstablePlatform>();
		platform.gameObject.SetActive(true);
		Assert.Equal(4, platform.Build(9, 3, 0, 2));
		Hero.transform.position = new Vector3(2, 4);
		TestScene.Do("wait 1");
		Assert.True(platform.landedOn.value);
		Assert.InRange(platform.nowWidth, 1, 3);
		Assert.False(platform.segments[0].sprite.enabled);
		Assert.Equal(platform.nowWidth, platform.ground.size.x);
		// With size w and offset 4 - w/2, the collider's right edge stays at local x 4, the value
		// Build returned: with w 2 the offset is 3, spanning 2 to 4.
		Assert.Equal(4 - platform.nowWidth / 2f, platform.ground.offset.x);
		TestScene.Do("wait 2");
		Assert.Equal(0, platform.nowWidth);
		Assert.True(Hero.transform.position.y < 2);
	}

	/// <summary>
	/// Six segments, 20 units apart, are each visited 4 units in for 1.5 s. Pose joins every
	/// child's local position, rotation and scale, and each segment's pose must differ from the one
	/// taken before any visit. Afterwards the Jungle must show fumes or its big plant, and the Tomb
	/// must have a particle system playing.
	/// </summary>
	[Fact]
	public void MovingHazardsMoveWithThePlayerNear() {
		TestScene.Build();
		Cheats.Instance.invulnerability = true;
		string[] names = { "CastleSaws", "LavaRocks", "Mountain", "Jungle", "Temple", "Tomb" };
		var placed = names.Select((name, i) => Place(name, i * 20).transform).ToArray();
		string Pose(Transform t) => string.Join(";", t.GetComponentsInChildren<Transform>().Select(c => c.localPosition + "" + c.localRotation + c.localScale));
		var before = placed.Select(Pose).ToArray();
		for (int i = 0; i < placed.Length; i++) {
			Hero.transform.position = new Vector3(i * 20 + 4, 0.5f);
			TestScene.Do("wait 1.5");
			Assert.NotEqual(before[i], Pose(placed[i]));
		}
		Assert.True(placed[3].GetComponentInChildren<PlantControl>().fumesParticle.isPlaying || placed[3].GetComponentInChildren<SpikedPlantControl>().isBigPlant);
		Assert.Contains(placed[5].GetComponentsInChildren<ParticleSystem>(), p => p.isPlaying);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void PlantsTurnOffAfterTheirFlameTimeAndOnAgainAfterTheirDelay() {
		TestScene.Build();
		Cheats.Instance.invulnerability = true;
		var jungle = Place("Jungle", 20);
		var plant = jungle.GetComponentInChildren<PlantControl>();
		var spiked = jungle.GetComponentInChildren<SpikedPlantControl>();
		Hero.transform.position = new Vector3(26.5f, 0.5f);
		// The scene's times (spiked 1.5 s, plant 2 s, on and off alike), less 5% a difficulty step.
		float k = 1 - 0.05f * (int)Levels.Instance.CurrentDifficulty(), waited = 0;
		// Until waits only the time left since the previous check, so each t counts from the
		// hero's placement.
		void Until(float t, bool big, bool fumes) {
			TestScene.Do(System.FormattableString.Invariant($"wait {t - waited}"));
			waited = t;
			Assert.Equal(big, spiked.bigPlant.activeSelf);
			Assert.Equal(big, spiked.isBigPlant);
			Assert.Equal(fumes, plant.fumesParticle.isPlaying);
		}
		// Expected cycle: both are on at 0.5 s; the spiked plant goes off at 1.5k, the fumes go
		// off at 2k, the spiked plant comes on again at 3k and the fumes at 4k, each checked 0.3
		// or 0.4 s after its switch.
		Until(0.5f, true, true);
		Until(1.5f * k + 0.3f, false, true);
		Until(2 * k + 0.4f, false, false);
		Until(3 * k + 0.3f, true, false);
		Until(4 * k + 0.4f, true, true);
	}

	/// <summary>
	/// The PillarsChunk stone first rises above 0 with the hero on it. Once TearDown is called, or
	/// the TemplePillar segment is put back in the pool, the stone's local height stays the same
	/// over the next second.
	/// </summary>
	[Fact]
	public void PillarsReturnedToThePoolStopMoving() {
		TestScene.Build();
		var chunk = ObjectPool.Instance.GetObject("Chunks/Pillars").GetComponent<PillarsChunk>();
		chunk.gameObject.SetActive(true);
		chunk.transform.position = new Vector3(20, 0);
		chunk.Build(0);
		var stone = chunk.pillars[0].pillar.transform;
		Hero.transform.position = new Vector3(20, 0.5f);
		TestScene.Do("wait 0.5");
		Assert.True(stone.localPosition.y > 0);
		chunk.TearDown();
		float y = stone.localPosition.y;
		TestScene.Do("wait 1");
		Assert.Equal(y, stone.localPosition.y);

		var temple = Place("TemplePillar", 0);
		stone = temple.GetComponentInChildren<TemplePillar>().pillar.transform;
		Hero.transform.position = new Vector3(1, 0.5f);
		TestScene.Do("wait 0.1");
		temple.PutBack();
		y = stone.localPosition.y;
		TestScene.Do("wait 1");
		Assert.Equal(y, stone.localPosition.y);
	}

	/// <summary>
	/// The looped clip is given to the temple's flame sound, and deactivating the Temple stops it
	/// within 0.2 s.
	/// </summary>
	[Fact]
	public void HiddenTombFumesAndTempleFlamesStopTheirCyclesAndSound() {
		TestScene.Build();
		Cheats.Instance.invulnerability = true;
		var tomb = Place("Tomb", 20);
		var fumes = tomb.GetComponentInChildren<TombFumes>().fumes;
		var temple = Place("Temple", 40);
		var clip = HeroesScene.Sound(1);
		clip.loop = true;
		temple.GetComponentInChildren<TempleFlamesSound>().sound = clip;
		Hero.transform.position = new Vector3(41, 0.5f);
		// Sounding looks for any SoundMaker under Sounds that is playing the clip's first entry.
		bool Sounding() => Sounds.Instance.GetComponentsInChildren<SoundMaker>().Any(m => m.source.clip == clip.clips[0] && m.source.isPlaying);
		TestScene.Do("wait 0.5");
		Assert.True(Sounding());
		temple.SetActive(false);
		TestScene.Do("wait 0.2");
		Assert.False(Sounding());

		// Re-enabled with a fume pending: one fume toggles a second later, not before.
		tomb.SetActive(false);
		tomb.SetActive(true);
		TestScene.Do("wait 0.1");
		// State lists each fume's isPlaying; it must hold from 0.1 s to 0.9 s after re-enabling
		// and change by 1.1 s.
		string State() => string.Join(",", fumes.Select(f => f.isPlaying));
		string state = State();
		TestScene.Do("wait 0.8");
		Assert.Equal(state, State());
		TestScene.Do("wait 0.2");
		Assert.NotEqual(state, State());
	}
}
