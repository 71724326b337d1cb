/*
 * Start caption showing the translated difficulty name on level 1 and nothing on later levels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartDifficultyDisplay : StartDisplay
{
	public List<TranslableString> difficultyNames;

	protected override void SetText ()
	{
		if (SingletonBehaviour<Levels>.Instance.currentLevel == 1)
		{
		display.text = NameForDifficulty ();
        }
		else
		{
			display.text = string.Empty;
		}
	}

	string NameForDifficulty ()
	{
		// Indexes by the enum's integer value, so the list order must match the enum order.
		return difficultyNames [(int)SingletonBehaviour<Heroes>.Instance.current.difficulty].Get ();
	}
}
