/*
 * Pulses a warning skull. On each enable the scale is reset to zero and a cached DOTween sequence
 * is started or restarted; it grows the skull to minScale, then yoyos it between minScale and
 * maxScale. Hide pauses the pulse and shrinks the skull to zero before deactivating it.
 */
using UnityEngine;
using DG.Tweening;

public class ChaserDangerSkullAnimation : HurryUpperWarningPart
{

    public float minScale;

    public float maxScale;

    public float period;

    Sequence s;

    public override void Hide()
    {
        if(s != null) s.Pause();
        transform.DOScale(0, 0.5f*period).OnComplete(() =>
        {
           gameObject.SetActive(false);
        });
    }

    void OnEnable()
    {
        transform.DOKill();
        transform.localScale = Vector3.zero;
        if(s == null){
            MakeSequence();
            return;
        }
        s.Restart(true, -1);
    }

    private void MakeSequence()
    {
        s = DOTween.Sequence();
        s.Append(transform.DOScale(minScale, period*0.5f));

        // A loop count of int.MaxValue keeps the pulse running until Hide pauses it.
        s.Append(transform.DOScale(maxScale, period*0.5f).SetLoops(int.MaxValue, LoopType.Yoyo));
    }

}
