/*
 * One medal slot on the chest screen. It shows the image for its index only if that chest is
 * already unlocked. It checks again after revealTime when an unlock plays.
 */
using UnityEngine;
using SVGImporter;
using DG.Tweening;

public class RelicChestMedal : RelicChestAnimation {
  public SVGImage svg;
  public int medalIndex;
  public float revealTime;

  Sequence s;
  
  public void OnEnable()
  {
    if (this.s != null)
      this.s.Kill();
    this.svg.enabled = this.medalIndex < RelicChests.Instance.NumberOfUnlocked();
    this.svg.vectorGraphics = RelicChests.Instance.GetMedalImage(this.medalIndex);
    if (this.ShouldUnlockChest())
      Animate();
  }
  public override void Animate()
  {
    this.Invoke("ShowMedal", this.revealTime);
  }
  void ShowMedal()
  {
    // With 2 unlocked, medals 0 and 1 show; medal 2 appears once the unlock has raised the count.
    this.svg.enabled = this.medalIndex < RelicChests.Instance.NumberOfUnlocked();
  }
}
