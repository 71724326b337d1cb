/*
 * Drives an icicle that hangs at a fixed offset from its parent's x and the main camera's y. It
 * shakes when the player comes within 2 units horizontally and drops when within 0.5. The state
 * only moves forward, STATIC to SHAKING to FALLING; only OnEnable resets it. The fall tween ends
 * in Crush, which hides the icicle, plays the break sound and particles, and schedules Die. A
 * looping tremor sound follows the icicle while it is shaking and is stopped in any other state.
 */
using UnityEngine;
using DG.Tweening;
using SVGImporter;

public class IcycleControl : MonoBehaviour
{

    /// <summary>
    /// Offset added each frame to (parent x, camera y, 0). Example: (0, 4, 0) with parent x 50 and
    /// camera y 2 puts the icicle at (50, 6, 0).
    /// </summary>
    public Vector3 initialPosition;
    public float groundY;

    public IcycleStates currentState = IcycleStates.STATIC;

    public Vector3 lastShake;


    public ParticleSystem parts;
    public SVGRenderer svg;

    public SoundClip icycleTremor;
    public SoundClip icycleBreak;

    public Collider2D daCollider;

    /// <summary>
    /// Distances are horizontal world units; shakePeriod is the number of seconds one shake offset
    /// is held.
    /// </summary>
    float shakingDistance = 2f;
    float fallingDistance = 0.5f;
    float shakePeriod = 0.1f;
    private float lastShakeTime;

	SoundMaker tremor;


    void Awake()
    {

    }

    void OnEnable()
    {
        parts.Stop();
        svg.enabled = true;
        daCollider.enabled = true;
        // Kills a fall tween from an earlier use, so a reused icicle doesn't keep dropping.
        transform.DOKill();

        lastShake = Vector3.zero;
        currentState = IcycleStates.STATIC;
    }

    void Update()
    {
        Vector3 myPosition = Vector3.zero;

        IdentifyState();

        if(currentState == IcycleStates.SHAKING)
        {
            StartTremor();
        }
        else
        {
            StopTremor();
        }

        if (currentState == IcycleStates.STATIC || currentState == IcycleStates.SHAKING)
        {
            myPosition = initialPosition + (new Vector3(transform.parent.position.x, Camera.main.transform.position.y, 0));
        }

        if (currentState == IcycleStates.SHAKING)
        {
            myPosition += MakeShake();
        }

        // While falling, the tween owns the position; writing here would pin the icicle back in
        // place.
        if (currentState != IcycleStates.FALLING)
        {
            transform.position = myPosition;
        }
    }

    Vector3 MakeShake()
    {
        // Reusing the offset for 0.1 s makes the jitter change about ten times a second rather
        // than every frame.
        if(Time.time - lastShakeTime < shakePeriod)
        {
            return lastShake;
        }

        // Offset is at most 0.1 units in any direction in the x-y plane.
        lastShake = Random.insideUnitCircle * 0.1f;
        lastShakeTime = Time.time;

        return lastShake;
    }

    /// <summary>
    /// With distance of 2 or more the state is left unchanged, so an icicle that started shaking
    /// keeps shaking after the player moves away.
    /// </summary>
    void IdentifyState()
    {
        if (currentState == IcycleStates.FALLING)
        {
            return;
        }

        float distance = DistanceFromPlayer();

        if (distance < fallingDistance)
        {
            Fall();
            return;
        }
        else if (distance < shakingDistance)
        {
            currentState = IcycleStates.SHAKING;
            return;
        }
    }

    float DistanceFromPlayer()
    {
        // Subtracting the shake offset measures from the resting x. Example: x 10.05 with shake
        // 0.05 and player at 9.6 gives 0.45, which starts the fall.
        return Mathf.Abs(transform.position.x - lastShake.x - SingletonBehaviour<PlayerControl>.Instance.GetPlayerTransform().position.x);
    }

    void Fall()
    {
        daCollider.enabled = true;
        currentState = IcycleStates.FALLING;

        // SetSpeedBased makes 10 a speed in units per second rather than a duration; the move
        // targets local y groundY.
        transform.DOLocalMoveY(groundY, 10f).SetSpeedBased().SetEase(Ease.InSine).OnComplete(() =>
        {
            Crush();
        });
    }

    void Crush()
    {
        daCollider.enabled = false;
        svg.enabled = false;

        SingletonBehaviour<Sounds>.Instance.Play(icycleBreak, transform.position, true);

        parts.Play();
        // Invoke finds Die by its name string, so renaming the method silently stops the call.
        Invoke("Die", 0.75f);
    }

    void Die()
    {
        daCollider.enabled = false;
        svg.enabled = false;

        parts.Stop();
    }

    void StartTremor()
    {
        // Guards against starting a new following sound every frame while shaking.
        if (tremor != null)
        {
            return;
        }

        tremor = SingletonBehaviour<Sounds>.Instance.PlayFollowing(icycleTremor, transform, true, 20f);
    }

    void StopTremor()
    {
        if (tremor != null)
        {
            tremor.Deactivate();
        }

        // Cleared so that the next shake starts a fresh sound.
        tremor = null;
    }
}
