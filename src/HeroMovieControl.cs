using UnityEngine;
using System.Collections.Generic;
using DG;
using DG.Tweening;

/*
 * This is the script for controlling the Hero's movements when a cut scene plays (!)
 */
public class HeroMovieControl : SingletonBehaviour<HeroMovieControl>
{
	// The script that turns the Hero's scripts On / Off
	public HeroMovieControlSwitch controlSwitch;

	// The script that holds the Hero's player movements
	public PlayerControl playerControl;

	// The state of whether it's playing a movie or you're playing the game
	public bool controlledByMovie;

	// The point master, basically, there are a few layers in this
	/*
		Outer == The 'path' where the Hero walks in
		Inner == The 'points' that make up the 'path'
	*/
	List<List<Vector3>> paths;

	protected override void Awake ()
	{
		// Awake builds one empty list per action, so every HeroMovieActions value indexes a slot.
		base.Awake ();

		// Make the master list
		paths = new List<List<Vector3>> ();

		// One empty path for each of the movie actions
		for (int i = 0; i < System.Enum.GetValues (typeof (HeroMovieActions)).Length; i++)
		{
			paths.Add (new List<Vector3> ());
		}
	}

	/*
		The state of whether it's playing a movie or you're playing the game
	*/
	public void SwitchControl (bool toMovie)
	{
		// Turn On / Off the necessary scripts
		controlSwitch.SwitchControl (toMovie);

		// Set the state
		controlledByMovie = toMovie;

		// After a movie the hero always faces right, whatever direction the cutscene left it in.
		if (!toMovie) {
			// Face right when control goes back to the player
			SingletonBehaviour<PlayerControl>.Instance.playerMover.gameObject.GetComponentInChildren<HeroSpineAnimator> ().SetDirection (1);
		}
	}
		
	/*
		Store the path of points for the given action
	*/
	public void SetPath (HeroMovieActions forAction, List<Vector3> path)
	{
		// This replaces the list rather than copying it.
		paths [(int)forAction] = path;
	}

	/* 
		Create a 'HeroMover' to tell where to go and how to move according to 
	    types of action (Walking, Jumping, Climbing up a Cliff Face)
	*/
	public HeroMovieMover HeroMovieAction(HeroMovieActions act)
	{
		// Each mover holds the stored list. A later SetPath for that action will not change a
		// mover already created.
		switch (act)
		{
		case HeroMovieActions.WALK_TO_CAVE:
			return new HeroMovieMoverWalk (paths [(int)act], true);
		case HeroMovieActions.CAVE_WALK_IN:
			return new HeroMovieMoverWalk (paths [(int)act], true);
		case HeroMovieActions.HELICOPTER_WALK_TO:
			return new HeroMovieMoverWalk (paths [(int)act], true);
		case HeroMovieActions.HELICOPTER_JUMP:
			return new HeroMovieMoverJump (paths [(int)act], true);
		}
		// An unknown action yields null, and callers must handle it.
		return null;
	}

	/*
		Place the Hero on the first point of the action's path
	*/
	public void PrepareHero (HeroMovieActions forAction)
	{
		// This throws if no path was registered for the action or the path is empty.
		Vector3 firstPosition = paths [(int)forAction] [0];
		SingletonBehaviour<PlayerControl>.Instance.playerMover.gameObject.transform.position = firstPosition;
	}
}
