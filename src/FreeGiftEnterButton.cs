/*
 * Keeps the free-gift entry button in step with Gifts every frame. When a gift is available, it
 * shows the free-gift label; otherwise it shows the wait text followed by the time left. A click
 * opens the free-gift view only while a gift is available.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeGiftEnterButton : MonoBehaviour
{
  public AbstractProfitButton button;
  public TranslableString freeGiftTranslation;
  public TranslableString inTranslation;

  private void OnEnable()
  {
    UpdateGift(true);
  }

  private void Update()
  {
    UpdateGift(false);
  }

  private void UpdateGift(bool force)
  {
    bool isAvailable = SingletonBehaviour<Gifts>.Instance.GiftAvailable();
    // force is true only from OnEnable; per-frame updates pass false.
    button.SetProfitButton(isAvailable, force);
    button.SetText(isAvailable ? freeGiftTranslation.Get() : inTranslation.Get() + SingletonBehaviour<Gifts>.Instance.GiftTimeLeft(),
		!isAvailable);
    // The aura shows only when giftIndex is 0 and a gift is available.
    button.SetAura((int)SingletonBehaviour<Gifts>.Instance.giftIndex == 0 && isAvailable);
  }

  public void Click()
  {
    if(SingletonBehaviour<Gifts>.Instance.GiftAvailable())
    {
      SingletonBehaviour<ViewSwitcher>.Instance.SwitchView(ViewNames.FREE_GIFT);
    }
  }
}
