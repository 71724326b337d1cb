/*
 * Tracks the current level number and meters run, split into finished levels and the current one.
 * It also derives difficulty and level length from the level number. NextLevel and LevelTransition
 * both fold this level's meters into the previous total. Only NextLevel changes the level;
 * LevelTransition marks a corridor instead.
 */
using System;
using UnityEngine;

[Serializable]
public class ChunksForLevel
{
	public ChunkDescription[] chunks;
}

public class Levels : SingletonBehaviour<Levels>
{
	public Transform respawnPoint;
	public int currentLevel;
	public bool isCorridor;

	public float metersRanInPreviousLevels;
	public float  metersRanInThisLevel;

	public float minLevelLength;
	public float levelLengthPerLevelNumber;

	public float  lastTimeMetersUpdated;

	public void StartLevels()
	{
		isCorridor = false;
		currentLevel = SingletonBehaviour<SavedLevel>.Instance.GetSavedLevel ();
		metersRanInThisLevel = 0;
		metersRanInPreviousLevels = 0;
		Refresh ();
	}

	public void NextLevel(int nextLevelIs = 0)
	{
		isCorridor = false;
		metersRanInPreviousLevels += metersRanInThisLevel;
		metersRanInThisLevel = 0;
		// Zero means advance by one. Any other value jumps straight to that level, so NextLevel(5)
		// sets level 5.
		currentLevel = nextLevelIs == 0 ? currentLevel + 1 : nextLevelIs;
		Refresh ();
	}

	public HeroDifficulty GetDifficulty (HeroDifficulty forDifficulty)
	{
		HeroDifficulty difficulty = forDifficulty;
		// The steps chain within one call. At level 7, BRUTAL becomes EASY, then NORMAL, then
		// HARD.
		if (currentLevel > 2 && difficulty == HeroDifficulty.BRUTAL)
		{
			difficulty = HeroDifficulty.EASY;
		}

		if (SingletonBehaviour<Levels>.Instance.currentLevel > 4 && difficulty == HeroDifficulty.EASY)
		{
			difficulty = HeroDifficulty.NORMAL;
		}

		if (SingletonBehaviour<Levels>.Instance.currentLevel > 6 && difficulty == HeroDifficulty.NORMAL)
		{
			difficulty = HeroDifficulty.HARD;
		}

		return difficulty;
	}

	float LengthForLevel(int forLevel)
	{
        // With minLevelLength 100 and 20 per level, level 3 is 160 meters. The shortLevels cheat
        // makes every level 50.
        return SingletonBehaviour<Cheats>.Instance.shortLevels ? 50 : minLevelLength  + forLevel * levelLengthPerLevelNumber;
	}

	public HeroDifficulty  CurrentDifficulty ()
	{
		HeroDifficulty difficulty = Heroes.Instance.current.difficulty;
		if (currentLevel > 2 && difficulty == HeroDifficulty.BRUTAL)
		{
			difficulty = HeroDifficulty.EASY;
		}

		if (SingletonBehaviour<Levels>.Instance.currentLevel > 4 && difficulty == HeroDifficulty.EASY)
		{
			difficulty = HeroDifficulty.NORMAL;
		}

		if (SingletonBehaviour<Levels>.Instance.currentLevel > 6 && difficulty == HeroDifficulty.NORMAL)
		{
			difficulty = HeroDifficulty.HARD;
		}
		return difficulty;
	}

	public void AddMetersToReachLevel (int toLevel)
	{
		float meters = 0;
		// Sums levels 1 to toLevel-1, so toLevel 3 adds the lengths of levels 1 and 2, and toLevel
		// 1 or less adds nothing.
		for (int i = 1; i < toLevel; i++)
		{
			meters += LengthForLevel (i);
		}
		metersRanInPreviousLevels += meters;
	}

	public void LevelTransition()
	{
		isCorridor = true;
		metersRanInPreviousLevels  +=  metersRanInThisLevel;
		metersRanInThisLevel = 0;
	}

	public float  GetLengthForCurrentLevel()
	{
		return LengthForLevel (currentLevel);
	}


	public void  SetMetersRanInThisLevel(float meters)
	{
		var previousMeters = metersRanInThisLevel;
		// Measures from the respawn point and never decreases, so moving back changes nothing. The
		// timestamp updates only when the count grows.
		metersRanInThisLevel = Mathf.Max (meters - Chunks.Instance.currentLevel.respawnPointLocation.x, metersRanInThisLevel);
		lastTimeMetersUpdated = previousMeters < metersRanInThisLevel ? Time.time : lastTimeMetersUpdated; 
	}

	public float GetMetersRanTotal()
	{
		return metersRanInPreviousLevels + metersRanInThisLevel;
	}

	public float GetLevelProgress()
	{
		float progress = PlayerControl.Instance.GetPlayerTransform ().position.x - Chunks.Instance.currentLevel.respawnPointLocation.x;
		float length = Chunks.Instance.GetLength () - Chunks.Instance.currentLevel.respawnPointLocation.x;
		// Below a quarter returns 0.25 and below half returns 0.5. Anything else, including past
		// the end, returns 0.75.
		float ratio = progress / length;
		if (ratio < 0.25f)
		{
			return 0.25f;
		}
		if (ratio < 0.5f)
		{
			return 0.5f;
		}

		return 0.75f;
	}

	public bool IsLevelTutorial()
	{
		return  currentLevel == 1 && 
				!isCorridor && 
				!SlideboyPrefs.passedTutorialLevel &&
				Heroes.Instance.current.levelFlavorOffset == 0 &&
				 Heroes.Instance.current.difficulty == HeroDifficulty.BRUTAL &&
				Cheats.Instance.levelsToGenerate == LevelsToGenerate.NORMAL;
	}

	public bool  IsLevelCorridor()
	{
		return isCorridor;
	}

	void Refresh ()
	{
	}
}
