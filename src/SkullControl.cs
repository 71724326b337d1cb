/*
 * Moves a skull along a looping path for as long as it is enabled, while its jaw, head and flame
 * animate in yoyo loops. It faces right at the start of each lap and left halfway through. Lap
 * time shrinks with difficulty, and alternate enables, counted across every skull, run the path in
 * reverse.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class SkullControl : MonoBehaviour
{
    public float traveltime;
    public Transform[] path;
    public Transform skull;
    public Transform flame;
    public Transform jaw;
    public Transform head;

    Sequence s;
    /// <summary>
    /// Static, so it is shared by every SkullControl. Direction depends on global enable order: the
    /// first enable counts 1, which is odd, so that skull runs reversed.
    /// </summary>
    static int enabledSeq;

    void OnEnable()
    {
        enabledSeq++;

        if (s != null)
        {
            s.Kill();
        }

        skull.transform.position = path[0].position;
        // Each difficulty step removes 5 percent of traveltime. Example: traveltime 10 at
        // difficulty 2 gives 10 - 0.5 * 2 = 9 seconds.
        var actualTravel = traveltime - ((0.05f * traveltime) * (int)SingletonBehaviour<Levels>.Instance.CurrentDifficulty());
        var normal = enabledSeq % 2 == 0;

        s = DOTween.Sequence();
        s.Append(skull.transform.DOPath(
            (normal ? path : path.Reverse()).Select(t => t.position).ToArray(),
            actualTravel, PathType.Linear, PathMode.Sidescroller2D
        ).SetEase(Ease.Linear).SetLoops(-1).SetOptions(true));
        s.InsertCallback(0, FaceRight);
        // The flip at half the lap time assumes the path turns around at its midpoint in time.
        s.InsertCallback(0.5f * actualTravel, FaceLeft);
        s.SetLoops(-1);

        SkullAnim();
    }

    void FaceRight()
    {
        skull.localScale = Vector3.one;
    }

    void FaceLeft()
    {
        skull.localScale = new Vector3(-1f, 1f, 1f);
    }

    void SkullAnim()
    {
        jaw.DOKill();
        head.DOKill();
        flame.DOKill();

        jaw.transform.rotation = Quaternion.identity;
        head.transform.rotation = Quaternion.identity;
        flame.localScale = Vector3.one * 0.8f;

        jaw.DOLocalRotate(Vector3.forward * -20f, 0.2f).SetLoops(-1, LoopType.Yoyo);
        head.DOLocalRotate(Vector3.forward * +20f, 0.2f).SetLoops(-1, LoopType.Yoyo);
        flame.DOScale(Vector3.one * 1.25f, 0.5f).SetLoops(-1, LoopType.Yoyo);
    }
}
