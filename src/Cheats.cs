using UnityEngine;

/// <summary>
/// Developer switches. All of them are off by default; startingLevel 1 means no override.
/// </summary>
public class Cheats : SingletonBehaviour<Cheats>
{
	public bool allCharacters = false;
	public bool alwaysUnlockedRelic = false;
	public bool autoCompleteAchievements = false;
	public bool disableHurryUppers = false;
	// A positive value replaces the saved coin total at start.
	public int giveCoins = 0;
	public bool hideTutorial = false;
	public bool invulnerability = false;
	public LevelsToGenerate levelsToGenerate = LevelsToGenerate.NORMAL;
	public bool shortLevels = false;
	public bool specialOfferAllTheTime = false;
	public int startingLevel = 1;
	// Built when levelsToGenerate is TEST.
	public LevelDescription testLevel;
}
