/*
 * Handles the player's death once per run. The first HasFailed call marks the run finished,
 * records the time, spawns a body prefab chosen by the death method and disables input and the
 * hero. Update waits beforeSwitchScreenDelay seconds, and also for any level-up to end. It then
 * opens try-again if the player has not tried again and can continue through an incentive ad,
 * unlimited continues or 60 coins; otherwise it opens game over. Reactivate clears isFinished so a
 * later death is handled again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Fail : SingletonBehaviour<Fail>
{
  #region Params
  [Header("Params")]
  public string deadPrefab;
  public string drownPrefab;

  public float beforeSwitchScreenDelay;
  #endregion

  #region States
  [Header("State")]
  public bool isFinished;
  public bool playerDead;
  public float playerDieTime;
  #endregion

  #region Canvas
  [Header("Links")]
  public GameObject deadContainer;
  #endregion

  public void Reactivate()
  {
    isFinished = false;
  }

  public void HasFailed(EndGameMethods method)
  {
    // This guard turns repeated hits in one run into a single death.
    if(isFinished)
    {
      return;
    }

    isFinished = true;
    playerDead = true;
    playerDieTime = Time.time;

    DiePlayer(method);
  }

  private void DiePlayer(EndGameMethods method)
  {
    switch (method)
    {
      // Only these two methods spawn a body; any other method still disables input and the hero.
      case EndGameMethods.DROWN:
        SpawnDeadPrefab(drownPrefab);
        break;
      case EndGameMethods.NORMAL_DEAD:
        SpawnDeadPrefab(deadPrefab);
        break;
    }

    SingletonBehaviour<PlayerControl>.Instance.inputEnabled = false;
    SingletonBehaviour<PlayerControl>.Instance.DisableHero();
  }

  private void SwitchScreen()
  {
    if(!SingletonBehaviour<TryAgain>.Instance.triedAgain && IsThereAWayToCointinue())
    {
      InvokedSwitchToTryAgain(); 
    }
    else
    {
      InvokedSwitchToGameOver();
    }
  }

  private bool IsThereAWayToCointinue()
  {
    // A CanPay result of zero or more is treated as being able to pay the 60 coins.
    return SingletonBehaviour<Ads>.Instance.IsIncentAvailable() || SingletonBehaviour<Purchasing>.Instance.unlimitedContinues || SingletonBehaviour<Coins>.Instance.CanPay(60) >= 0;
  }

  private void Update()
  {
    // With a delay of 2 and death at time 10, the switch happens on the first frame after 12 with
    // no level-up in progress. Clearing playerDead first makes it happen once.
    if (playerDead && Time.time > playerDieTime + beforeSwitchScreenDelay && !SingletonBehaviour<AchievementsInGameUpdate>.Instance.isLevellingUp)
    {
      playerDead = false;

      SwitchScreen();
    }
  }

  private void InvokedSwitchToGameOver()
  {
    SingletonBehaviour<EndGame>.Instance.End();
  }

  private void InvokedSwitchToTryAgain()
  {
    SingletonBehaviour<TryAgain>.Instance.StartTryAgain();
  }

  private void SpawnDeadPrefab(string prefabName)
  {
    GameObject body = SingletonBehaviour<ObjectPool>.Instance.GetObject(prefabName);
    Transform hero = SingletonBehaviour<PlayerControl>.Instance.GetPlayerTransform();
    body.transform.SetParent(deadContainer.transform);
    // The body appears half a unit below the hero.
    body.transform.position = hero.position + Vector3.down * 0.5f;
    body.SetActive(true);
  }
}
