/*
 * Builds each level as a row of pooled chunks laid end to end along x, then fills them, sets the
 * background and starts the opening movie. StartGenerating picks the level description and length
 * and raises doGenerate. The next Update calls MakeLevel, which builds the whole level in one pass
 * and sets finishedMakingLevel, so later Updates only track which chunk the player stands on.
 * StopGenerating tears every chunk down, resets the placement counter and collects enemies. The
 * chunks list stays in x order, and its last chunk's end marks the level length so far.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class Chunks : SingletonBehaviour <Chunks> {

	[Header("Levels")]
	public LevelDescription[] levels;
    public LevelDescription levelCorridor;
	public LevelDescription currentLevel;

    [Header("Chunks")]
    public string chunkPrefab;
	public List<AbstractChunk> chunks;
	public int placedChunks; // how many chunks have placed since the beggining of level - used for random seed in CompositeChunk

	public Transform chunkContainer;
	public Transform epicenter; // the place around which chunks will be generated
	public float generateAhead; // how far ahead should the chunks be generated starting from epicenter
	public int maxChunksAtOnce; // how many chunks can be generated at once - this is set to not spend so much time generating new chunks in single Update

	public bool doGenerate; // flag telling, if chunks should be generated

    bool lastChunkRandom;

    [Header("Debug")]
	public int forceChunk; // if set to number greater than 0, then max. index of a chunk that will be selected randomly is forceChunk

    [Header("Links")]
	public Fillers fillers;

	public Transform backgroundContainer;
    public Transform camera;
	public AnimationCurve lavaCurve;

    public Command analyticsHelicopterCommand;

	public float levelLength; // how far to the right should chunks be generated
	public bool finishedMakingLevel;

	public void StartGenerating() {
		// Restarting while active tears down the old chunks first, so a new level never stacks on
		// the old one.
		if(doGenerate) StopGenerating();

		lastOptimizedChunk = null;

		lastChunkRandom = false;

        finishedMakingLevel = false;

        currentLevel = GetLevelDescription();
        levelLength = SingletonBehaviour<Levels>.Instance.GetLengthForCurrentLevel();
        doGenerate = true;

		// Old backgrounds go back to the pool before the new level's background is fetched by
		// name.
		GameObjectExtensionsPrefabLink.PutBackChildren(backgroundContainer.gameObject);
		SingletonBehaviour<SpecialEffects>.Instance.Clear();

		GameObject background = SingletonBehaviour<ObjectPool>.Instance.GetObject(currentLevel.backgroundName);
		background.transform.SetParent(backgroundContainer);
		background.SetActive(true);

		fillers.End();
	}

	public LevelDescription GetNextLevelDescription() {
		return GetLevelDescription(SingletonBehaviour<Levels>.Instance.currentLevel+1);
	}

	public LevelDescription GetLevelDescription() {
		return GetLevelDescription(SingletonBehaviour<Levels>.Instance.currentLevel);
	}

	public string NameForLevel(int level) {
		// Levels cycle, shifted by the hero's flavour offset: level 3 with offset 1 and 4
		// descriptions picks index (3-1+1)%4 = 3.
		return levels[(level - 1 + SingletonBehaviour<Heroes>.Instance.current.levelFlavorOffset) % levels.Length].name.ToUpper();
	}

	public Sprite LevelSpriteForLevel(int level, int alt) {
		switch(alt) {
			case 2:
				return levels[(level - 1 + SingletonBehaviour<Heroes>.Instance.current.levelFlavorOffset) % levels.Length].quickStartImageThree;
			case 1:
				return levels[(level - 1 + SingletonBehaviour<Heroes>.Instance.current.levelFlavorOffset) % levels.Length].quickStartImageTwo;
			default:
				return levels[(level - 1 + SingletonBehaviour<Heroes>.Instance.current.levelFlavorOffset) % levels.Length].quickStartImage;
		}
	}

	LevelDescription GetLevelDescription(int levelNumber) {
        // The cheat setting overrides normal selection; TEST and any unlisted value both return
        // the cheat's test level.
        switch(SingletonBehaviour<Cheats>.Instance.levelsToGenerate) {
            case LevelsToGenerate.NORMAL:
                return SingletonBehaviour<Levels>.Instance.IsLevelCorridor() ? levelCorridor : levels[(levelNumber - 1 + SingletonBehaviour<Heroes>.Instance.current.levelFlavorOffset) % levels.Length];
            case LevelsToGenerate.CORRIDOR:
                return levelCorridor;
            case LevelsToGenerate.TEST:
                return SingletonBehaviour<Cheats>.Instance.testLevel;
            default:
                return SingletonBehaviour<Cheats>.Instance.testLevel;
        }
	}

	public void StopGenerating() {
		TearDownAll();

		chunks.Clear();
		placedChunks = 0;
		doGenerate = false;

		SingletonBehaviour<Enemies>.Instance.CollectEnemies();
	}

	public FloatRange RangeForRelicDrop() {
		// Spans from the first chunk's end to the last chunk's begin, so both end chunks are left
		// out; this needs at least one chunk.
		return new FloatRange(chunks[0].end.position.x, chunks[chunks.Count-1].begin.position.x);
	}

	protected override void Awake () {
		base.Awake();
		chunks = new List<AbstractChunk>();
	}

	void Update() {
		if(doGenerate && !finishedMakingLevel) MakeLevel();
		// The chunk under the player drives its hurry-upper.
		Transform player = SingletonBehaviour<PlayerControl>.Instance.GetPlayerTransform();
		// Ranges are half-open, so a player exactly on a boundary counts as being on the following
		// chunk.
		AbstractChunk onChunk = player == null ? null : chunks.FirstOrDefault(c => c.begin.position.x <= player.position.x && player.position.x < c.end.position.x);
		if(onChunk != null) SingletonBehaviour<HurryUppers>.Instance.PlayerNowOnChunk(onChunk);
	}

	void MakeLevel() {
		// The corridor is a single chunk and skips seeding, the tutorial path and FinishLevelMake.
		if(currentLevel == levelCorridor) {
			MakeCorridorLevel();
			return;
		}

		if(SingletonBehaviour<Levels>.Instance.IsLevelTutorial() && currentLevel.tutorial != null) {
			MakeTutorialLevel();
            FinishLevelMake();
            return;
        }

        int hash = SingletonBehaviour<Heroes>.Instance.current.GetName().GetHashCode();
		// The same base seed, level number and hero name give the same seed, so the random chunk
		// picks repeat.
		int seed = SingletonBehaviour<Pseudorandom>.Instance.currentRandomSeed + SingletonBehaviour<Levels>.Instance.currentLevel + hash + 1;
		SingletonBehaviour<Pseudorandom>.Instance.SeedForLevel(seed);
	
		if(!chunks.Any()) AddChunk(currentLevel.first);
		
		while(GetLength() < levelLength) AddChunk(currentLevel.GetChunk(chunks.Count-1));

		// The target is replaced by the real length, which may overshoot it: a target of 100 with
		// the last end at 108 gives 108.
		levelLength = GetLength();

		AddChunk(currentLevel.last);
		// Half of the closing chunk's local end offset is added: with that offset at 20, 108
		// becomes 118.
		levelLength += chunks[chunks.Count-1].end.localPosition.x*0.5f;

		finishedMakingLevel = true;
        
        FinishLevelMake();
    }

    void FinishLevelMake() {
    	float levelBottom = GetLevelBottom();
		foreach(AbstractChunk chunk in chunks) {
			fillers.Fill(chunk, levelBottom);
		}

        // A try-again respawn clears the flag and plays no opening movie; otherwise a continued
        // game gets the helicopter drop and its analytics command, and a fresh start gets the
        // normal movie.
        if(SingletonBehaviour<TryAgain>.Instance.tryAgainRespawnNeeded) {
			SingletonBehaviour<TryAgain>.Instance.tryAgainRespawnNeeded = false;
		}
		else {
			if(SingletonBehaviour<ContinueGame>.Instance.didContinueGame) {
				SingletonBehaviour<Movies>.Instance.PlayStartLevelHeliDrop();
				analyticsHelicopterCommand.Execute();
			}
			else {
				SingletonBehaviour<Movies>.Instance.PlayStartLevelMovie();
			}
		}
    }

	void MakeTutorialLevel() {
		AddChunk(currentLevel.first);
		AddChunk(currentLevel.tutorial);

		// Length counts up to the end of the tutorial chunk; the closing chunk then adds half its
		// end offset, as in MakeLevel.
		levelLength = GetLength();

		AddChunk(currentLevel.last);

		levelLength += chunks[chunks.Count-1].end.localPosition.x*0.5f;

		finishedMakingLevel = true;

		SingletonBehaviour<HurryUppers>.Instance.ResetTutorialHurryUpper();
	}

	void MakeCorridorLevel() {
		AddChunk(currentLevel.first);

		finishedMakingLevel = true;

		float levelBottom = GetLevelBottom();
		foreach(AbstractChunk chunk in chunks) {
			fillers.Fill(chunk, levelBottom);
		}

		SingletonBehaviour<Movies>.Instance.PlayStartLevelHeliLand();
	}

	void AddChunk(ChunkDescription desc) {
		GameObject go = SingletonBehaviour<ObjectPool>.Instance.GetObject(chunkPrefab);
		CompositeChunk created = go.GetComponent<CompositeChunk>();
		created.transform.SetParent(chunkContainer);
		Vector3 beginPosition = Vector3.zero;
		if(chunks.Count != 0) beginPosition = chunks.Last().end.position;
		// Aligns this chunk's begin with the previous chunk's end, with the first chunk's begin at
		// the origin: previous end (50,2,0) and begin local (1,0,0) put the chunk at (49,2,0). The
		// local offset is used directly, so the edges meet only when the chunk has no scale or
		// rotation.
		created.transform.position = beginPosition - created.begin.localPosition;
		go.SetActive(true);
		// Built after activation, with the running count that the chunk uses for its seed.
		created.Build(desc, placedChunks);
		chunks.Add(created);

		SingletonBehaviour<HurryUppers>.Instance.AddHurryUpper(created, desc);
		
		// Counted after Build, so the first chunk of a level gets 0.
		placedChunks++;
	}

	void TearDownAll() {
		SpawningEnemiesSpawnerBase.Cleanup();

		foreach(AbstractChunk chunk in chunks) {
			chunk.TearDown();
		}
		chunks.Clear();
		fillers.End();
    }
	
	public float GetLength() {
		if(chunks.Count == 0) return 0f;
		return chunks[chunks.Count-1].end.position.x;
	}

	float GetLevelBottom() {
		// Lowest chunk bottom in world y minus a 10-unit margin: bottoms at -1 and -4 give -14.
		// Min throws on an empty list, so at least one chunk must exist.
		return chunks.Select(c => c.BottomPosition() + c.transform.position.y).Min() - 10f;
	}

	AbstractChunk lastOptimizedChunk;
	public void OptimizeForChunk(AbstractChunk chunk) {
	}

	void Optimize(AbstractChunk forChunk) {
		// Keeps the given chunk and its two neighbours active and deactivates the rest; a chunk
		// not in the list gives -1, leaving only chunk 0 active.
		int index = chunks.IndexOf(forChunk);
		for(int i = 0; i < chunks.Count; i++) {
			AbstractChunk chunk = chunks[i];
			if(i < index-1 || i > index+1) {
				if(chunk.gameObject.activeSelf) {
					chunk.gameObject.SetActive(false);
					continue;
				}
			}

			if(i >= index-1 && i <= index+1) {
				if(!chunk.gameObject.activeSelf) {
					chunk.gameObject.SetActive(true);
				}
			}
		}

		lastOptimizedChunk = forChunk;
	}
}
