using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;


public abstract class HeroMovieMover
{
	public bool isFinished;
	public List<Vector3> path;
	public bool doAnim;

    // Start moving the Hero along the path
	public abstract void StartMove();
	public abstract void MoveUpdate();



	public HeroMovieMover(List<Vector3> points, bool doAnimations)
	{
		path = points;
		doAnim = doAnimations;
	}
}

/*
 * Moving Jump
 */
public class HeroMovieMoverJump : HeroMovieMover
{
    // The Hero Spine Animator
	HeroSpineAnimator spineAnimator;

    // The Hero's game object
	GameObject hero;

    // Movement on left and right
	float movement;

    // Record of Hero's position (game time)
	Vector3 prevPosition;

	public HeroMovieMoverJump(List<Vector3> points, bool doAnimations) : base(points, doAnimations)
	{
	}
	public override void StartMove()
	{
		isFinished = false;

        // Sets and initializations

		hero = SingletonBehaviour<PlayerControl>.Instance.playerMover.gameObject;
		spineAnimator = hero.GetComponentInChildren<HeroSpineAnimator> ();
		spineAnimator.Jump (1);
		spineAnimator.SetDirection (1);
		prevPosition = hero.transform.position;

        // Dotween shortcut is used here to replicate the Jumping action based on when it moves
        // This is also mostly to produce a scripted 'jump'
		hero.transform.DOJump (path[2], 0.15f, 1, 0.4f).SetSpeedBased ().OnComplete(()=> 
			{
				isFinished = true;
			});
	}
    
    /*
        Update's when the Hero's movement
    */
	public override void MoveUpdate()
	{
        if (!doAnim)
            return;       
        
        if (isFinished)
        {
            spineAnimator.Idle();
			return;
		} else {
			movement = hero.transform.position.x - prevPosition.x;
			prevPosition = hero.transform.position;
			// Zero movement gives a sign of 1, so the hero faces right when x stays the same.
			spineAnimator.SetDirection ((int)Mathf.Sign (movement));
		}
	}
}

/*
 * Moving Walking
 */
public class HeroMovieMoverWalk : HeroMovieMover
{
    // The Hero Spine Animator
	HeroSpineAnimator spineAnimator;

    // The Hero's game object
	GameObject hero;

    // Movement on left and right
	float movement;

    // Record of Hero's position (game time)
	Vector3 prevPosition;

	public HeroMovieMoverWalk(List<Vector3> points, bool doAnimations) : base(points, doAnimations)
	{
	}
	public override void StartMove()
	{
		isFinished = false;

        // Sets and initializations

		hero = SingletonBehaviour<PlayerControl>.Instance.playerMover.gameObject;
		spineAnimator = hero.GetComponentInChildren<HeroSpineAnimator> ();
		spineAnimator.Run (1);
		spineAnimator.SetDirection (1);
		prevPosition = hero.transform.position;

        // Dotween shortcut is used here to replicate the walking action based on when it moves on Points
		hero.transform.DOPath(path.ToArray(), 4, PathType.Linear, PathMode.Sidescroller2D, 10).OnComplete (()=> 
		{
			isFinished = true;
		}).SetSpeedBased().SetEase(Ease.Linear);
	}
    
    /*
        Update's on the Hero's Walking movement
    */
	public override void MoveUpdate()
	{
        if (!doAnim)
            return;

		if (isFinished)
		{
			spineAnimator.Idle ();
			return;
		} else {
			movement = hero.transform.position.x - prevPosition.x;
			prevPosition = hero.transform.position;
			spineAnimator.SetDirection ((int)Mathf.Sign (movement));
		}
	}
}
