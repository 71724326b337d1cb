using UnityEngine;

using DG.Tweening;

public class RelicAnimation : MonoBehaviour {
  Sequence s;
  Vector3 initPos;
  float offset = 0.5f;
  float animTime = 3f;
  float collectAnimTime = 0.3f;
  public void CollectAnimation()
  {
    // The bob tween pauses while the relic shrinks; OnEnable makes a new one around the relic's next
    // place when the object comes back from the pool.
    this.s.Pause();
    this.gameObject.transform.DOScale(0, this.collectAnimTime).OnComplete(() =>
        {
          this.gameObject.PutBack();
        });
  }
  void OnEnable()
  {
    this.Prepare();
    if (this.s != null)
      this.s.Kill();
    this.MakeSequence();
  }
  void Prepare()
  {
    // The bob centre is taken afresh on each enable, because pooled relics move between uses.
    this.initPos = this.transform.position;
    this.transform.localScale = Vector3.one;
    // Starts at the bottom of the swing so the loop runs with no jump.
    this.transform.position = this.initPos + Vector3.down * this.offset * 0.5f;
  }

  void MakeSequence()
  {
    this.s = DOTween.Sequence();
    this.s.Append(this.transform.DOMove(this.initPos + Vector3.up * this.offset * 0.5f, this.animTime * 0.5f).SetEase(Ease.InOutSine));
    this.s.Append(this.transform.DOMove(this.initPos + Vector3.down * this.offset * 0.5f, this.animTime * 0.5f).SetEase(Ease.InOutSine));
    this.s.SetLoops(-1);
  }
}
