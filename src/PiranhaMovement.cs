/*
 * Animates a piranha that idles in place until the hero comes within activationDistance. It then
 * loops for as long as it stays enabled: a jump along pathPoints with the chomp animation and
 * sounds, then a swim from the last point back to the first. Each sequence's OnComplete starts the
 * other. OnEnable and OnDisable kill both sequences, so a reused piranha restarts from rest. The
 * skeleton takes the level's watery colour while idle and inside an "Influence Zone" trigger, and
 * turns white on leaving one.
 */
using DG.Tweening;
using UnityEngine;
using Spine.Unity;
using Spine;
using System.Linq;

public class PiranhaMovement : MonoBehaviour
{
    public SkeletonAnimation piranhaSkeleton;
    public Transform[] pathPoints;

    public float moveTime;
    public float delay;
    public AnimationCurve ease;
    public float activationDistance = 7.5f;

    [SpineAnimation]
    public string animationIdle;
    [SpineAnimation]
    public string animationChomp;

    public Sequence sequenceJump;
    public Sequence sequenceSwim;

    /// <summary>
    /// OnEnable restores the world position as parent position plus this offset, which matches the
    /// local position only while the parent is unrotated and unscaled.
    /// </summary>
    Vector3 initialLocal;
    /// <summary>
    /// Once set, Update does nothing more; the jump and swim callbacks keep the loop going on their
    /// own.
    /// </summary>
    bool started;
    bool setIdle;

    public SoundClip splash;
    public SoundClip chomp;

    void Awake()
    {
        initialLocal = transform.localPosition;
    }

    void OnEnable()
    {

        if (sequenceJump != null)
            sequenceJump.Kill();

        if (sequenceSwim != null)
            sequenceSwim.Kill();

        transform.position = transform.parent.position + initialLocal;
        started = false;
        setIdle = false;
    }

    void Update()
    {
        if (started)
        {
            return;
        }

        // setIdle makes the colour and idle animation apply once per activation instead of every
        // frame.
        if (!setIdle)
        {
            piranhaSkeleton.skeleton.SetColor(SingletonBehaviour<Chunks>.Instance.currentLevel.wateryColor);
            piranhaSkeleton.state.SetAnimation(0, animationIdle, true);
            setIdle = true;
        }

        if (SingletonBehaviour<PlayerControl>.Instance.HeroInRange(transform, activationDistance))
        {
            MakeSequenceJump();
            started = true;
        }

    }

    void MakeSequenceJump()
    {
        piranhaSkeleton.state.SetAnimation(0, animationChomp, true);

        if (sequenceJump != null)
            sequenceJump.Kill();

        sequenceJump = DOTween.Sequence();

        // The points' local positions are read as coordinates in the piranha's parent space, so
        // they line up only if the points share that parent.
        Vector3[] path = pathPoints.Select((point) => point.localPosition).ToArray();

        // CatmullRom gives a smooth curve through the points. SetLookAt turns the fish toward a
        // spot 0.1 further along the path, and the inspector curve sets the pacing.
        sequenceJump.Append(transform.DOLocalPath(path, moveTime, PathType.CatmullRom, PathMode.Sidescroller2D, 3).SetLookAt(0.1f, Vector3.back, Vector3.up).SetEase(ease));
        sequenceJump.OnComplete(() =>
        {
            MakeSequenceSwim();
        });

        // Sound timings count from the start of the jump and don't scale with moveTime: splashes
        // at 0.25 s and 1.25 s, chomp at 0.5 s.
        Invoke("Splash", 0.25f);
        Invoke("Splash", 1.25f);
        Invoke("Chomp", 0.5f);
    }

    void MakeSequenceSwim()
    {
        piranhaSkeleton.state.SetAnimation(0, animationIdle, true);

        if (sequenceSwim != null)
            sequenceSwim.Kill();

        sequenceSwim = DOTween.Sequence();

        Vector3[] path = { pathPoints[pathPoints.Length - 1].transform.localPosition, pathPoints[0].transform.localPosition };

        // The return swim takes delay seconds, so delay sets the pause between jumps.
        sequenceSwim.Append(transform.DOLocalPath(path, delay, PathType.CatmullRom, PathMode.Sidescroller2D, 3).SetLookAt(0.1f, Vector3.back, Vector3.up).SetEase(Ease.InSine));
        sequenceSwim.OnComplete(() =>
        {
            MakeSequenceJump();
        });
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Influence Zone"))
        {
            piranhaSkeleton.skeleton.SetColor(SingletonBehaviour<Chunks>.Instance.currentLevel.wateryColor);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Influence Zone"))
        {
            piranhaSkeleton.skeleton.SetColor(Color.white);
        }
    }

    void OnDisable()
    {
        // Cleanup is skipped while the quitting flag is set.
        if (ApplicationIsQuitting.isQuit)
            return;

        if (sequenceJump != null)
            sequenceJump.Kill();

        if (sequenceSwim != null)
            sequenceSwim.Kill();

        // Drops pending Splash and Chomp calls, so no sound plays after the piranha is disabled.
        CancelInvoke();
    }

    void Splash()
    {
        SingletonBehaviour<Sounds>.Instance.Play(splash, transform.position, true);
    }

    void Chomp()
    {
        SingletonBehaviour<Sounds>.Instance.Play(chomp, transform.position, true);
    }
}
