/*
 * Off TV, the back command is turned off and the empty command on. On TV, back is held off for
 * backTime while an unlock plays.
 */
using UnityEngine;

public class RelicChestTvBack : RelicChestAnimation {
  public AtvCommand backCommand;
  public AtvCommand emptyCommand;
  public float backTime;
  void OnEnable()
  {
    if (!TVDetect.Instance.isTV)
    {
      this.EnableBack(false);
      return;
    }
    if (this.ShouldUnlockChest())
      Animate();
    else
      this.EnableBack(true);
  }
  public override void Animate()
  {
    this.EnableBack(false);
    // Invoke calls the overload with no parameters by its name.
    this.Invoke("EnableBack", this.backTime);
  }
  void EnableBack()
  {
    this.EnableBack(true);
  }
  void EnableBack(bool enable)
  {
    this.backCommand.enabled = enable;
    this.emptyCommand.enabled = !enable;
  }
}
