/*
 * Fills the progress text and bar toward a chest unlock. With forNextChest it describes the chest
 * after the next one and shows zero progress with no fill animation.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class RelicChestProgressBar : MonoBehaviour {
  public bool forNextChest;
  public Text unlockGoal;
  public Text unlockProgress;
  public Image unlockProgressBar;
  void OnEnable()
  {
    int chestIndex = RelicChests.Instance.NumberOfUnlocked() + (this.forNextChest ? 1 : 0);
    // Past the last chest nothing is set, so the texts keep their earlier values.
    if (chestIndex >= RelicChests.Instance.MaxUnlocks())
      return;
    int goal = RelicChests.Instance.NeededForUnlock(chestIndex);
    int curr = RelicChests.Instance.currentProgress;
    this.unlockGoal.text = goal.ToString() + "X";
    this.unlockProgress.text = (this.forNextChest ? "0" : curr.ToString()) + "/" + goal.ToString();
    this.unlockProgressBar.fillAmount = 0f;
    if (this.forNextChest)
      return;
    float progress = (float)curr / (float)goal;
    // The fill duration equals progress and the delay covers the rest, so the fill always ends at
    // 1 s. For example, 3 of 4 waits 0.25 s and fills over 0.75 s.
    float delay = 1f - progress;
    this.unlockProgressBar.DOFillAmount(progress, progress).SetEase(Ease.OutCirc).SetDelay(delay);
  }
}
