using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Runs the free-gift screen. Each frame, unless the box is animating, it compares the box's active
/// state with gift availability. On a change it sets the box to match, offers doubling if allowed,
/// blocks view switching and auto-clicks the gift a second later. GiftClick opens the gift and
/// plays confetti. After giftAnimationTime it hides the box, stops confetti, shows the plate and
/// unblocks the view. The plate is kept active only while no gift is available.
/// </summary>
public class FreeGiftView : MonoBehaviour
{
  public GiftBoxView gift;
  public FreeGiftPlateView plate;
  public DoubleCoinsGiftView doubleCoins;
  public GiftAmountLinger amountlinger;

  public float giftAnimationTime;

  public void GiftClick()
  {
    gift.GiftAnim(giftAnimationTime);

    GiftGive();

    SingletonBehaviour<FreeGift>.Instance.PlayConfetti();

    // Doubling is offered only if the prize is not yet doubled and an incentive ad is available.
    if(SingletonBehaviour<Gifts>.Instance.doubled || !SingletonBehaviour<Ads>.Instance.IsIncentAvailable())
    {
      doubleCoins.gameObject.SetActive(false);
    }
    else
    {
      doubleCoins.Show();
    }
    // This delay matches the box animation length, so the plate appears as the box finishes.
    Invoke("ShowPlateAndExitButton", giftAnimationTime);
  }

  public void DoubleClick()
  {
    SingletonBehaviour<Gifts>.Instance.DoubleGiftPrize();
    amountlinger.DoublePrize();
    doubleCoins.Hide();
  }

  public void ExitClick()
  {
    SingletonBehaviour<ProfitDirector>.Instance.Refresh();
    SingletonBehaviour<ViewSwitcher>.Instance.Back();
  }

  #region Monobehaviour Functions
  private void OnEnable()
  {
    UpdateGifts();
  }

  private void Update()
  {
    UpdateGifts();
  }
  #endregion

  #region Gift Functions
  private void UpdateGifts()
  {
    if (gift.animating)
    {
      return;
    }

    bool hasGift = HasGift();
    if (gift.gameObject.activeSelf != hasGift)
    {
      if(!SingletonBehaviour<Gifts>.Instance.doubled && SingletonBehaviour<Ads>.Instance.IsIncentAvailable())
      {
        doubleCoins.Show(); 
      }
      gift.gameObject.SetActive(hasGift);
      // Invoke uses the method name, so renaming GiftClick stops the automatic opening.
      Invoke("GiftClick", 1.0f);
      // The view stays blocked until ShowPlateAndExitButton releases it.
      SingletonBehaviour<ViewSwitcher>.Instance.blockView = true;
    }

    if (plate.gameObject.activeSelf == hasGift)
    {
      plate.gameObject.SetActive(!hasGift);
    }
  }

  private bool HasGift()
  {
    return SingletonBehaviour<FreeGift>.Instance.IsFreeGiftAvailable();
  }

  private void GiftGive()
  {
    SingletonBehaviour<FreeGift>.Instance.UnlockFreeGift();
  }

  private void ShowPlateAndExitButton()
  {
    gift.Hide();

    SingletonBehaviour<FreeGift>.Instance.StopConfetti();
    plate.gameObject.SetActive(true);
    SingletonBehaviour<ViewSwitcher>.Instance.blockView = false;
  }
  #endregion
}
