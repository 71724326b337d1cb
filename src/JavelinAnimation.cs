/*
 * Moves the javelin to a point over fallTime with an ease-in, so it speeds up as it falls.
 */
using UnityEngine;
using DG.Tweening;

public class JavelinAnimation : MonoBehaviour {

    public float fallTime;

    public void AnimateTo(Vector3 point)
    {
        transform.DOMove(point, fallTime).SetEase(Ease.InSine);
    }

}
