/*
 * Pulses the object's x scale between its current value and 0.8, each way taking 0.4 seconds,
 * forever.
 */
using UnityEngine;
using DG.Tweening;

public class ChaserAnimation : MonoBehaviour
{
	
    // Use this for initialization
	void Start () 
	{
    
        transform.DOScaleX(0.8f, 0.4f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

	}
	
    void OnEnable()
    {
    }

}
