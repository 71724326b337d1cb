/*
 * Animates a geyser stream, a boil transform and a particle transform in a looping DOTween
 * sequence that starts once the hero comes within 7.5 units. Each enable kills any old sequence
 * and picks a direction at random: the backwards case starts shrunk and lowered and then grows,
 * the other starts at full size and then shrinks. Awake records the stream's full position and
 * scale and the boil's rest position, and both sequences tween between those values. Every frame
 * the stream's horizontal scale drives tremors at the particle.
 */
using UnityEngine;
using DG.Tweening;

public class MountainGeyser : MonoBehaviour 
{
	public Transform stream;
	public Transform boil;
	public Transform particle;

	public float move;
	public float minScale;


	public float stillTime;
	public float moveTime;
	public float scaleTime;

	private Vector3 endPos;
	private Vector3 maxScale;

	private Vector3 boilStartPos;

	private Sequence s;

	private bool backwards;
	private bool started;

	private void Awake()
	{
		endPos = stream.localPosition;
		maxScale = stream.localScale;

		boilStartPos = boil.localPosition;
	}

	private void OnEnable()
	{
		if (s != null)
			s.Kill();

		backwards = Pseudorandom.Instance.Value() > 0.5f;
		started = false;

		if (backwards == true)
		{
			stream.localScale = Vector3.one * minScale; 
			// The lowered start sits move units below the full position, which is where the
			// growing sequence tweens up from.
			stream.localPosition = endPos + Vector3.down * move; 
			boil.localPosition = boilStartPos;
			particle.localScale = Vector3.one*0.5f;

		}
		else
		{
			stream.localScale = maxScale; 
			stream.localPosition = endPos;
			boil.localPosition = boilStartPos + Vector3.down * 1f;
			particle.localScale = Vector3.one*1.5f;
		}
	}

	private void Update()
	{
		if (PlayerControl.Instance.HeroInRange(transform , 7.5f) && started == false)
		{
			started = true;
			if (backwards == true)
				PositiveGayser();
			else
				NegativeGayser();
		}



		// Runs every frame, even before the sequence starts; for example, a stream x scale of 2
		// passes 1.
		Tremors.Instance.GiveTremors(stream.localScale.x * 0.5f , particle );
	}

	private void PositiveGayser()
	{		
		s = DOTween.Sequence();

		s.AppendInterval(stillTime);
		s.Insert( stillTime , boil.DOLocalMove(boilStartPos + Vector3.down * 1f, moveTime, false));
		s.Append( stream.DOLocalMove( endPos , moveTime));
		s.Append( stream.DOScale( maxScale , scaleTime));
		s.Insert( stillTime + moveTime , particle.DOScale( Vector3.one * 1.5f , scaleTime));
		s.AppendInterval(stillTime);
		// Yoyo looping plays the sequence in reverse on alternate loops, so the geyser returns to
		// its start state before repeating.
		s.SetLoops(-1 , LoopType.Yoyo);
	}

	private void NegativeGayser()
	{
		s = DOTween.Sequence();

		s.AppendInterval(stillTime);
		s.Append( stream.DOScale( Vector3.one * minScale , scaleTime));
		s.Insert( stillTime, particle.DOScale( Vector3.one * 0.5f , scaleTime));
		s.Append( stream.DOLocalMove( endPos + Vector3.down * move, moveTime));

		s.Insert( stillTime + scaleTime , boil.DOLocalMove( boilStartPos , moveTime));
		s.AppendInterval(stillTime);
		s.SetLoops(-1 , LoopType.Yoyo);
	}
}
