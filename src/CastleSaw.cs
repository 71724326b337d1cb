/*
 * Spins the object about its local z axis, one turn every three seconds, reset to zero rotation on
 * each enable.
 */
using UnityEngine;
using DG.Tweening;

public class CastleSaw : MonoBehaviour
{
	void OnEnable()
    {
        transform.DOKill();
        transform.localRotation = Quaternion.identity;
        transform.DORotate(Vector3.forward * 360, 3, RotateMode.LocalAxisAdd).SetLoops(-1).SetEase(Ease.Linear);
    }
}
