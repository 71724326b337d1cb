/*
 * A gift type that adds a fixed number of coins when unlocked and names the prefab that animates
 * it.
 */
using UnityEngine;

public class FreeGiftCoins : FreeGiftGift
{
  public int amount;
  public string animationPrefab;

  public override void Unlock()
  {
    SingletonBehaviour<Coins>.Instance.AddCoins(amount);
  }

  public override string GetAnimationPrefab()
  {
    return animationPrefab;
  }
}
