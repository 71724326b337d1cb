/*
 * Chest graphic on the unlock screen. Each enable resets it to the closed chest at full scale.
 * When an unlock is due and doAnims is set, it plays a delayed punch zoom and switches to the open
 * chest after changeTime.
 */
using UnityEngine;
using UnityEngine.UI;
using SVGImporter;
using DG.Tweening;

public class RelicChestMainChestZoom : RelicChestAnimation {
  public GameObject openChest;
  public GameObject closedChest;
  public RectTransform toZoom;

  public RelicChestKey key;
  public float changeTime;

  public float zoomDelay;
  public float punchAmount;
  public float punchDuration;

  public bool doAnims;
  public void SetCanvas(RectTransform canvas)
  {
    // Passes the canvas on to the key, which reads the canvas width in its own Awake.
    this.key.canvas = canvas;
  }
  void OnEnable()
  {
    this.toZoom.localScale = Vector3.one;
    this.openChest.SetActive(false);
    this.closedChest.SetActive(true);
    if (this.ShouldUnlockChest() && this.doAnims)
    {
      this.Animate();
      // Invoke finds Change by its string name, so renaming that method breaks this call without a
      // compile error.
      this.Invoke("Change", this.changeTime);
    }
  }
  public override void Animate()
  {
    this.toZoom.DOPunchScale(Vector3.one * this.punchAmount, this.punchDuration, 1, 0f).SetEase(Ease.Linear)
      .SetDelay(this.zoomDelay);
  }
  public void Change()
  {
    this.closedChest.SetActive(false);
    this.openChest.SetActive(true);
  }
}
