using DG.Tweening;
using UnityEngine;

/// <summary>
/// Flies the helicopter for the movies: down from the sky to the ground point (Land) or to a hover
/// above it (Descend), and back up to the sky (TakeOff, GoUp). isAnimating holds while it moves.
/// </summary>
public class HelicopterEnabler : MonoBehaviour
{
	public GameObject helicopter;
	public Transform helicopterAttachPoint;
	public Transform helicopterGoundPoint;
	public float skyHeight = 12f;
	public float hoverHeight = 3f;
	public float moveDuration = 2f;
	public bool isAnimating;

	public void Land()
	{
		ComeDown (0f);
	}

	public void Descend()
	{
		ComeDown (hoverHeight);
	}

	public void TakeOff()
	{
		MoveTo (skyHeight);
	}

	public void GoUp()
	{
		MoveTo (skyHeight);
	}

	void ComeDown(float height)
	{
		helicopter.SetActive (true);
		helicopter.transform.position = helicopterGoundPoint.position + Vector3.up * skyHeight;
		MoveTo (height);
	}

	void MoveTo(float height)
	{
		isAnimating = true;
		helicopter.transform.DOKill ();
		helicopter.transform.DOMove (helicopterGoundPoint.position + Vector3.up * height, moveDuration).SetEase (Ease.InOutSine).OnComplete (() =>
		{
			isAnimating = false;
		});
	}
}
