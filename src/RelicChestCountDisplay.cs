/*
 * Shows unlocked chests over the total as text, for example 2/5.
 */
using UnityEngine;
using UnityEngine.UI;

public class RelicChestCountDisplay : MonoBehaviour {
  public Text relicChestsText;
  public int buff;
  void OnEnable()
  {
    UpdateNumber();
  }
  void Update()
  {
    // Polls every frame and rewrites the text only when the cached count differs.
    if (buff != RelicChests.Instance.NumberOfUnlocked())
      UpdateNumber();
  }
  void UpdateNumber()
  {
    this.relicChestsText.text = RelicChests.Instance.NumberOfUnlocked().ToString() + "/" + RelicChests.Instance.MaxUnlocks().ToString();
    this.buff = RelicChests.Instance.NumberOfUnlocked();
  }
}
