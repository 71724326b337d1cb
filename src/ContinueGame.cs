using UnityEngine;

/// <summary>
/// The continue offer: 60 coins, a rewarded ad or unlimited continues pay for it, and giving up
/// ends the game.
/// </summary>
public class ContinueGame : SingletonBehaviour<ContinueGame>
{
	[Header("State")]
	public bool didContinueGame;

	[Header("Links")]
	public GameObject continueInterface;
	public Command giveUpCommand;

	public void ShowContinueInterface()
	{
		continueInterface.SetActive(true);
	}

	public bool ShowingContinueInterface()
	{
		return continueInterface.activeSelf;
	}

	/// <summary>
	/// Only a paid continue brings the hero back.
	/// </summary>
	public void CloseContinueInterface(bool continued)
	{
		continueInterface.SetActive(false);
		if (continued)
		{
			SingletonBehaviour<TryAgain>.Instance.Respawn();
		}
	}

	public void ContinueWithCoins()
	{
		// Unlimited continues cost nothing.
		if (SingletonBehaviour<Purchasing>.Instance.unlimitedContinues || SingletonBehaviour<Coins>.Instance.Pay(60))
		{
			CloseContinueInterface(true);
		}
	}

	public void ContinueWithAd()
	{
		if (SingletonBehaviour<Ads>.Instance.IsIncentAvailable())
		{
			SingletonBehaviour<Ads>.Instance.ShowIncent(() => CloseContinueInterface(true));
		}
	}

	public void GiveUp()
	{
		CloseContinueInterface(false);
		giveUpCommand.Execute();
	}
}
