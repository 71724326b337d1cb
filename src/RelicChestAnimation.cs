using UnityEngine;

/// <summary>
/// A part of the relic chest view that plays its share of the unlock when the view opens with a
/// chest ready; each part reads ShouldUnlockChest in OnEnable, before RelicChestCoins takes the unlock.
/// </summary>
public abstract class RelicChestAnimation : MonoBehaviour {
  public abstract void Animate();

  public bool ShouldUnlockChest()
  {
    return RelicChests.Instance.UnlockAvailable();
  }
}
