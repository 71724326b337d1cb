/*
 * Once the hero is within 5 units, moves the spikes by moveAmount from their rest spot, waits
 * delay, plays the spike sound and moves back, repeating forever. Positions come from the parent's
 * current position plus the local offset saved in Awake.
 */
using UnityEngine;
using DG.Tweening;

public class SpikesMovement : MonoBehaviour 
{
	public Vector3 moveAmount;
	public float moveTime;
	public float delay;
	public Ease easing;
	public SoundClip spikes;

	public Sequence s;

	private Vector3 initialLocal;
	private bool started;


	private void Awake()
	{
		initialLocal = transform.localPosition;
	}

	private void OnEnable()
	{
		if (s != null)
			s.Kill();

		// Puts the spikes back at rest relative to the parent, so a reused object starts unmoved.
		transform.position = transform.parent.position + initialLocal;

		started = false;
	}

	private void Update()
	{
		if (started == true)
			return;
		
		if (PlayerControl.Instance.HeroInRange( transform, 5f))
		{
			MakeSequence();
			started = true;
		}
	}



	private void MakeSequence()
	{
		s = DOTween.Sequence();

		s.Append(transform.DOMove(transform.parent.position + initialLocal + moveAmount, moveTime, false).SetEase(easing) );
		s.AppendInterval(delay);
		s.AppendCallback( () => {
			Sounds.Instance.Play(spikes, transform.position, true);
		});
		s.Append(transform.DOMove(transform.parent.position + initialLocal , moveTime).SetEase(easing) );

		s.SetLoops(-1, LoopType.Restart);
	}
}
