/*
 * Ordered command that saves the distance of the run just played and the index of the hero used.
 */
using UnityEngine;

public class OverwriteLast : OrderedCommand 
{
	public override void Execute()
	{
		SlideboyPrefs.last = (int)Levels.Instance.GetMetersRanTotal();
		SlideboyPrefs.lastHero = Heroes.Instance.GetCurrentHeroIndex();
	}
}
