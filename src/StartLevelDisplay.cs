/*
 * Shows CHECKPOINT in a corridor. Otherwise it shows the translated world word and the level plus
 * the hero's offset, so level 2 with offset 10 shows 12.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartLevelDisplay : StartDisplay
{
	public TranslableString worldTranslation;

	protected override void SetText ()
	{
		display.text = SingletonBehaviour<Levels>.Instance.isCorridor
			? "CHECKPOINT" : worldTranslation.Get() + " " +
			(SingletonBehaviour<Levels>.Instance.currentLevel + SingletonBehaviour<Heroes>.Instance.current.levelFlavorOffset);
	}
}
