/*
 * Writes the current gift prize amount into a text label each time the label is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeGiftGiftAmount : MonoBehaviour
{
  public Text amount;

  private void OnEnable()
  {
    amount.text = SingletonBehaviour<FreeGift>.Instance.GiftPrizeAmount().ToString();
  }
}
