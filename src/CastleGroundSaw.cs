using UnityEngine;
using DG.Tweening;

/// <summary>
/// This script moves an object back and forth between the start and stop position.
/// The speed scales with the difficulty level.
/// </summary>
public class CastleGroundSaw : MonoBehaviour {
	//! There objects are the first and second points of the back and forth movement
	public Transform start, stop;
	//! The duration of the backward and forward movement
	public float backSpeed, forwardSpeed;
    //! Speed multiplier based on diffiuclty
    public float diffModifier;
	//! The current animation sequence
    private Sequence s;
    /// <summary>
    /// Static, so the count is shared across all saws and keeps going across enables.
    /// </summary>
    private static int enableTicks;

	void OnEnable() {
        // Counted before the difficulty check, so the alternation also advances on non-hard
        // levels.
        enableTicks++;

        // Killing the old sequence keeps a re-enabled saw from running two looping tweens.
        if (s != null) s.Kill();

        if(Levels.Instance.CurrentDifficulty() == HeroDifficulty.HARD)
        {
            // Every second saw will move in opposite direction
            if (enableTicks % 2 == 0)
            {
                StartAlternateDirection();
                return;
            }
        }

        StartNormalDirection();
	}

    void StartAlternateDirection()
    {
        gameObject.transform.localPosition = start.localPosition;
        s = DOTween.Sequence();
        // Durations shrink linearly with difficulty: backSpeed 2, difficulty 2 and modifier 0.1
        // give 2 - 0.4 = 1.6 seconds; difficulty times modifier at or above 1 leaves no positive
        // duration.
        s.Append(transform.DOLocalMove(stop.localPosition, backSpeed - backSpeed * ((int) Levels.Instance.CurrentDifficulty()) * diffModifier).SetEase(Ease.InOutSine));
        s.Append(transform.DOLocalMove(start.localPosition, forwardSpeed - forwardSpeed * ((int)Levels.Instance.CurrentDifficulty()) * diffModifier).SetEase(Ease.InOutSine));
        s.SetLoops(-1);
    }

    void StartNormalDirection()
    {
        // The normal pattern starts at stop and heads to start first, the reverse of the alternate
        // pattern.
        gameObject.transform.localPosition = stop.localPosition;
        s = DOTween.Sequence();
        s.Append(transform.DOLocalMove(start.localPosition, forwardSpeed - forwardSpeed * ((int)Levels.Instance.CurrentDifficulty()) * diffModifier).SetEase(Ease.InOutSine));
        s.Append(transform.DOLocalMove(stop.localPosition, backSpeed - backSpeed * ((int) Levels.Instance.CurrentDifficulty()) * diffModifier).SetEase(Ease.InOutSine));
        s.SetLoops(-1);
    }
}
