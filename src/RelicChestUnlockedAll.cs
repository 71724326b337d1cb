/*
 * On each enable, hides the progress object once every chest is unlocked.
 */
using UnityEngine;

public class RelicChestUnlockedAll : MonoBehaviour {
  public GameObject progress;
  void OnEnable()
  {
    this.progress.SetActive(!RelicChests.Instance.HasMaxUnlocks());
  }
}
