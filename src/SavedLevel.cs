/*
 * Keeps the level to resume from, which stays valid for timeSaveValid seconds of real time after
 * the last save.
 */
using UnityEngine;

public class SavedLevel : SingletonBehaviour<SavedLevel>
{
	public float levelSaveExpireTime;
	public int levelSaved;
	public GameObject savePopup;
	public float timeSaveValid = 600000f;


	protected override void Awake()
	{
    base.Awake();
    
		UpdateLevelSaveExpireTime();
		levelSaved = 1;
	}

	public int GetSavedLevel()
	{
		// A cheat starting level other than 1 overrides the save. Once expired, play falls back to
		// level 1.
		if (Cheats.Instance.startingLevel != 1)
		{
		  return Cheats.Instance.startingLevel;
		}

		if (Time.realtimeSinceStartup > levelSaveExpireTime)
		{
			return 1;
		}

		return levelSaved;
	}

	public void SetSavedLevel()
	{
		 levelSaved = Levels.Instance.currentLevel+1;
		 UpdateLevelSaveExpireTime();
	}

	public void ShowSavePopup()
	{
		savePopup.SetActive(true);
	}

	private void UpdateLevelSaveExpireTime()
	{
		levelSaveExpireTime = Time.realtimeSinceStartup + timeSaveValid;
	}
}
