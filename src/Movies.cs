/*
 * Gives the PlayMaker actions one place to run cutscene steps. It sends Start Movie to the movie
 * state machines, moves the player onto and off the helicopter, toggles camera following, and
 * shows the go and pause signs. Every play method except the drop-off suppresses hurry-ups first.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using DG.Tweening;

public class Movies : SingletonBehaviour<Movies>
{
	public PlayMakerFSM	levelCaveMovie;
	public PlayMakerFSM nextLevelMovie;
	public PlayMakerFSM helicopterLandMovie;
	public PlayMakerFSM helicopterTakeoffMovie;
	public PlayMakerFSM helicopterDropoffMovie;
	public GoInfo showGo;
	public HelicopterEnabler helicopterControl;

	public bool playerAttachedToHelicopter;
	public Transform playerOriginalAttach;

	public CameraFollow camFollow;

	public CameraCaseton caseton;

	public GameObject showPause;
	public bool showingPause;

	public void PlayStartLevelMovie ()
	{
		HurryUppers.Instance.SupressHurryUppers (true);
		levelCaveMovie.SendEvent ("Start Movie");
	}

	public void PlayEndLevelMovie()
	{
		HurryUppers.Instance.SupressHurryUppers (true);
		nextLevelMovie.SendEvent ("Start Movie");
	}

	public void PlayStartLevelHeliLand()
	{
		HurryUppers.Instance.SupressHurryUppers (true);
		helicopterLandMovie.SendEvent ("Start Movie");
	}

	public void PlayHeliTakeoff ()
	{
		HurryUppers.Instance.SupressHurryUppers (true);
		helicopterTakeoffMovie.SendEvent ("Start Movie");
	}

	public void ShowGo()
	{
		// The go sign appears after 2 seconds and hides 2 seconds later, as scheduled by GoInfo.
		showGo.ShowGo (2f);
	}

	public void HideGo ()
	{
		showGo.HideGo ();
	}

	public void PlayStartLevelHeliDrop ()
	{
		ContinueGame.Instance.didContinueGame = false;
		helicopterDropoffMovie.SendEvent ("Start Movie");
        // Also starts the caseton fade-in, which hides the caseton object when done.
        SingletonBehaviour<Movies>.Instance.caseton.FadeIn();
	}

	public void AttachPlayerToHelicopter()
	{
		playerAttachedToHelicopter = true;
		PlayerControl.Instance.playerMover.gameObject.transform.SetParent (helicopterControl.helicopterAttachPoint);
		// Places the player 0.35 units above the attach point in its local space.
		PlayerControl.Instance.playerMover.gameObject.transform.localPosition = Vector3.zero + Vector3.up * 0.35f;
	}

	public void DetachPlayerFromHelicopter ()
	{
		playerAttachedToHelicopter = false;
		PlayerControl.Instance.playerMover.gameObject.transform.SetParent (playerOriginalAttach);
		// SetParent keeps world position, so the player stays where the helicopter left them.
		PlayerControl.Instance.playerMover.gameObject.transform.SetAsLastSibling ();
	}

	public void CameraSetToHeliGround ()
	{
		// Keeps the camera's z, so only x and y jump to the ground point.
		camFollow.gameObject.transform.position = new Vector3 
			(helicopterControl.helicopterGoundPoint.position.x,
				helicopterControl.helicopterGoundPoint.position.y,
				camFollow.gameObject.transform.position.z);
	}

	public void CameraDetachFromHero()
	{
		camFollow.enabled = false;
	}

	public void CameraAttachToHero()
	{
		camFollow.enabled = true;
	}

	public void ShowPause(bool doShow)
	{
		// On TV nothing changes, including showingPause.
		if (TVDetect.Instance.isTV)
			return;
		showingPause = doShow;
		showPause.SetActive (doShow);
	}
}
