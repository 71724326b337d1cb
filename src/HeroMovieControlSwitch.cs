using UnityEngine;

/*
 * This is the script that controls the Hero's scripts (wow) when a cut scene plays
 */
public class HeroMovieControlSwitch : MonoBehaviour
{
    // The links to various scripts that needs the On and Off manipulated
	public Controller2D controller;
	public Player player;
	public HeroSpineAnimationControl spineAnimControl;
	public HeroDustParticles dustParticles;
	public HeroFallKill fallKillDetect;

	void OnEnable()
	{
	}

	// Just simple On and Off functions
	public void SwitchControl(bool toMovie)
	{
		// All gameplay scripts are turned off during a movie, so input, fall kill, dust and
		// automatic animation cannot fight the tweens.
		controller.enabled = !toMovie;
		player.enabled = !toMovie;
		spineAnimControl.enabled = !toMovie;
		dustParticles.enabled = !toMovie;
		fallKillDetect.enabled = !toMovie;
	}
}
