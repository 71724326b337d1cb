using System.Linq;
using UnityEngine;

/// <summary>
/// One continue per run: after a death it offers the continue interface, and a paid continue
/// brings the hero back at the nearest respawn point behind where it died. As a step of the run's
/// start commands it offers the continue again.
/// </summary>
public class TryAgain : OrderedCommand
{
	[Header("State")]
	public bool triedAgain;
	public bool tryAgainRespawnNeeded;

	[Header("Links")]
	public CommandSet tryAgainCommands;

	public override void Execute()
	{
		triedAgain = false;
		tryAgainRespawnNeeded = false;
	}

	public void StartTryAgain()
	{
		triedAgain = true;
		SingletonBehaviour<ContinueGame>.Instance.ShowContinueInterface();
	}

	/// <summary>
	/// A checkpoint behind the hero takes it back there with no movie; with none, the level starts
	/// again from its own respawn point with the helicopter drop.
	/// </summary>
	public void Respawn()
	{
		Vector3 diedAt = SingletonBehaviour<PlayerControl>.Instance.GetPlayerTransform().position;
		tryAgainRespawnNeeded = RespawnPoint.Instance.checkPoints.Any(cp => cp.x < diedAt.x);
		SingletonBehaviour<ContinueGame>.Instance.didContinueGame = !tryAgainRespawnNeeded;
		RespawnPoint.Instance.SetNearestRespawnPoint(diedAt);
		tryAgainCommands.Execute();
	}
}
