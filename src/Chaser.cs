using UnityEngine;

/// <summary>
/// Holds the pursuer's state and works out how fast it closes in (currentDDelta) from the player's
/// speed; ChaserMovement consumes that value.
/// </summary>
public class Chaser : SingletonBehaviour<Chaser>
{
    // ##### LINKS ##### //
    [Header("Links")]
    public GameObject chaserObject;
    public GameObject chaserContainer;
    public string chaserPrefabName;

    // ##### DELTA SPEED ##### //
    [Header("Delta Speed")]
		//if the player is moving this fast or faster then the delta speed is minDDelta
	public float maxPSpeed; 
		//if the player is moving this slow or slower then the delta speed is maxDDelta
	public float minPSpeed; 
		//the delta speed when the player is moving at the minPSpeed
	public float maxDDelta;
		//the delta speed when the player is moving at the maxPSpeed
	public float minDDelta; 
    //the delta speed while the player is safe
    public float safeDDelta;
    //the delta speed currently
    public float currentDDelta;

    // ##### DISTANCE ##### //
    [Header("Distance")]
    //this is the maximum distance where the boss should stay from the player 
    public float maxDistance;
    //the distance right now
    public float nowDistance;
    // distance at time of death
    public float initialDistance;
    
    // ##### DIFFICULTY VARIATION ##### //
    [Header("Difficulty Variation")]
    //varies the chaser speed from the predetermined sequence
    public float speedup;
    //minimum speed up value
    public float minSpeedup;
    //maximum speed up value
    public float maxSpeedup;
    //the time from the boss spawns until it starts moving
    public float safeTime;
    // How long will the chaser be removed after beating a level?
    public float notChasingTime;

    // ##### STATE ##### //
    [Header("State")]
    // is the boss working
    public bool isWorking;
    //determines from which point the safetime is started from
    public float startTime;
    //pause the chaser
    public bool isPaused;
    //remember the nominal speed if the boss is paused
    float nominalSpeed;
    // How much of the time not chasing is left from after level completion
    public float notChasingTimeLeft;
    // Has the chaser been activated for this level?
    private bool activatedChaser = false;

    public void Activate()
    {
        // Reactivating first returns any existing chaser to the pool so only one is out at a time.
        if (isWorking)
            Deactivate();
        activatedChaser = false;
        isWorking = true;
        notChasingTimeLeft = notChasingTime;
        currentDDelta = 0;
        // Spawns immediately, so Update finds activatedChaser already set and does not spawn
        // again.
        ActivateChaser();
    }

    private void ActivateChaser()
    {
        activatedChaser = true;

        // The pooled object is reused, so its own OnEnable must reset its position and track.
        chaserObject = ObjectPool.Instance.GetObject(chaserPrefabName);
        chaserObject.transform.SetParent(chaserContainer.transform);
        chaserObject.SetActive(true);

        nowDistance = maxDistance;
        float minProb = 0.33f;
        float maxProb = 0.67f;
        // Roughly a third of runs each get minSpeedup, maxSpeedup or the neutral factor 1.
        float roll = UnityEngine.Random.value;
        if (roll < minProb)
        {
            speedup = minSpeedup;
        }
        else if (roll > maxProb)
        {
            speedup = maxSpeedup;
        }
        else
        {
            speedup = 1;
        }

        // The safe period counts from this spawn time.
        startTime = Time.time;
    }

    public void Deactivate()
    {
        if (chaserObject != null)
        {
            // Returns the object to the pool rather than destroying it.
            chaserObject.PutBack();
        }
        chaserObject = null;
        isWorking = false;
    }

    public float ChaserBarFrac()
    {
        // 1 means the chaser is at maxDistance, 0 means it has caught up; maxDistance must not be
        // zero.
        return nowDistance / maxDistance;
    }

    private float NotChasingTimeFrac()
    {
        if (notChasingTimeLeft < 0)
        {
            notChasingTimeLeft = 0;
        }
        // Negative remaining time is floored to zero first, so the result is never below 0.
        return notChasingTimeLeft / notChasingTime;
    }

    void Update()
    {    
        if (isWorking)
        {
            if (! activatedChaser)
            {
                ActivateChaser();
            }
        }
        else
        {
            return;
        }
        if (chaserObject == null)
        {
            return;
        }

        UpdateCurrentDistanceDelta();
    }

    private void UpdateCurrentDistanceDelta()
    {

        // During the safe period the fixed safeDDelta is used and neither player speed nor speedup
        // is applied.
        if (startTime + safeTime > Time.time)
        {
            currentDDelta = safeDDelta;
            return;
        }

        float playerSpeed = PlayerControl.Instance.GetCurrentPlayerSpeed();
        playerSpeed = Mathf.Clamp(
            playerSpeed,
            minPSpeed,
            maxPSpeed
        );
        // Handled separately because at minPSpeed the interpolation gives maxDDelta anyway; this
        // also avoids dividing by zero when minPSpeed equals maxPSpeed.
        if (playerSpeed == minPSpeed)
        {
            currentDDelta = maxDDelta * speedup;
            return;
        }
        //this equation is used to calculate the delta speed for the given player speed
        //It is a linear function that gives the MaxDDelta if Speed is MinPSpeed
        //and the MinDDelta if Speed is MaxPSpeed
        float frac = (playerSpeed - minPSpeed) / (maxPSpeed - minPSpeed);
        // Slower players let it close faster: with min 2, max 10, speed 6, frac is 0.5, so delta
        // is halfway between minDDelta and maxDDelta, times speedup.
        currentDDelta = (minDDelta + (maxDDelta - minDDelta)*(1 - frac)) * speedup;
    }
}
