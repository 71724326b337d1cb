/*
 * Gives the free-gift screens one access point. Availability, time left, prize amount and opening
 * go straight to the Gifts singleton. The animation prefab name comes from the configured
 * FreeGiftGift, and confetti play and stop go to the confetti component.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FreeGift : SingletonBehaviour<FreeGift>
{
  public FreeGiftGift freeGift;
  public FreeGiftConfetti confetti;

  public bool IsFreeGiftAvailable()
  {
    return SingletonBehaviour<Gifts>.Instance.GiftAvailable();
  }

  public string GetAvailabilityInfo()
  {
    return SingletonBehaviour<Gifts>.Instance.GiftTimeLeft();
  }

  public int GiftPrizeAmount()
  {
    return SingletonBehaviour<Gifts>.Instance.GiftPrizeAmount();
  }

  public void UnlockFreeGift()
  {
    SingletonBehaviour<Gifts>.Instance.OpenGift();
  }

  public string GetFreeGiftObject()
  {
    return freeGift.GetAnimationPrefab();
  }

  public void PlayConfetti()
  {
    confetti.Play();
  }

  public void StopConfetti()
  {
    confetti.Stop();
  }
}
