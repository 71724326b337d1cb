/*
 * Animates a firefly once per enable and then returns it to the pool. Awake builds its path once
 * as random offsets inside a sphere between minDistance and maxDistance. On each enable the
 * firefly follows that path from its current spot while its scale grows from zero and shrinks
 * back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using GameObjectExtensions;
using DG.Tweening;

public class FireFly : MonoBehaviour {
	public float minTime;
	public float maxTime;

	public float minRotation;
	public float maxRotation;

	public float minScale;
	public float maxScale;

	public int minPoints;
	public int maxPoints;

	public float minDistance;
	public float maxDistance;

	public List<Vector3> path;
	Sequence sequence;
	float scale;

	// Use this for initialization
	void Awake ( ) {
		// The int overload of Random.Range excludes its maximum, so the count runs from minPoints
		// to maxPoints - 1.
		int pointCount = Random.Range(minPoints, maxPoints);
		path = new List<Vector3>();
		
		for (int i = 0; i < pointCount; i ++) {
			var sphere = Random.insideUnitSphere;
			sphere *= Random.Range(minDistance, maxDistance);
			
			path.Add(sphere);
		}
	}

	void OnEnable ( ) {
		MakeSequence();
	}

	void MakeSequence()
	{
		transform.localScale = Vector3.zero;
		transform.rotation = Quaternion.identity;
		
		if (sequence != null)
		{
			sequence.Kill(false);
		}

		var time = Random.Range(minTime, maxTime);

		var rotation = Random.Range(minRotation, maxRotation);

		var scale = Random.Range(minScale, maxScale);




		sequence = DOTween.Sequence();

		// The offsets are added to the local position at enable time, so the path follows the
		// spawn point. SetOptions(true) closes the path back to its start.
		sequence.Append(transform.DOLocalPath (path.Select(p => p + transform.localPosition).ToArray(), time, PathType.CatmullRom, PathMode.Sidescroller2D)
			.SetOptions (true)
			.SetEase (Ease.Linear));

		// Two yoyo loops of half the duration each make the scale peak mid-flight and end at zero.
		sequence.Insert(0, transform.DOScale(scale, time*0.5f).SetLoops(2, LoopType.Yoyo));

		sequence.OnComplete(()=>
			{
				gameObject.PutBack();
			});
	}
}
