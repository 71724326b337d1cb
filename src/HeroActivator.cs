using UnityEngine;


/*
 * This turns On or Off a specific Hero Gameobject perma (not temporarily)
 */
public class HeroActivator : OrderedCommand
{
    // if this is true then the command turns On
	[Header("Command Type")]
	public bool doActivate;

    // The Hero Gameobject being manipulated
	[Header("Links")]
	public GameObject hero;

	/// <summary>
	/// It toggles the hero only when the state differs, so repeated executes do not re-fire enable
	/// or disable callbacks.
	/// </summary>
	public override void Execute ()
	{
		// Check the activity state first before changing it
		if (hero.activeSelf != doActivate)
			hero.SetActive (doActivate);
	}
}
