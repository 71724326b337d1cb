/*
 * Moves the chaser along a trail of recorded player positions. Every playerTrackRefreshRate
 * seconds a waypoint is appended, and each frame the chaser walks currentDDelta times the frame
 * time along the trail, using up the waypoints it reaches. It writes the remaining trail length to
 * the player into Chaser.nowDistance. Nothing runs until startDelay seconds after enable.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChaserMovement : MonoBehaviour
{
    public SpriteRenderer sprite;
    public List<Vector3> playerTrack;
	public float playerTrackRefreshRate;
	public float playerTrackLength;
	
    public float distance; //distance measured along the track
    public float startDelay;  
	
	private float refreshTimeBuffer; //the time that has passed since the last refresh
	private float travelledDistance;
	
	public float startTime;

    // Use this for initialization
    void OnEnable()
    {
        transform.position = new Vector3(- Chaser.Instance.initialDistance, 0, 0);

        playerTrack.Clear();

        // Starting the buffer at the refresh rate makes the first Update record a waypoint at
        // once.
        refreshTimeBuffer = playerTrackRefreshRate;
		
		travelledDistance = 0;
		
		startTime = Time.time;
    }

    // Update is called once per frame
	void Update () 
	{
        if (startTime + startDelay > Time.time)
        {
            return;
        }

		//update the track of the player
		RefreshPlayerTrack ();
    
        RefreshFlip();
        
        //updating the distance between the boss and the player
        RefreshDistance();	
        
		//calculating the distance, the boss can move this turn
		float newDistance = Chaser.Instance.currentDDelta * Time.deltaTime; 
		// If the trail is longer than maxDistance, the excess is added to this frame's step, e.g.
		// distance 12, max 10 and step 0.5 give 2.5.
		if(distance - newDistance > Chaser.Instance.maxDistance)
		    newDistance = (distance - Chaser.Instance.maxDistance) + newDistance;
		
		UpdateChaserLocation (newDistance);
        
   
    }
    
    void RefreshPlayerTrack ()
    {
		refreshTimeBuffer += Time.deltaTime;
	
		if(refreshTimeBuffer >= playerTrackRefreshRate)
	    {
		    refreshTimeBuffer -= playerTrackRefreshRate;
		    playerTrack.Add(PlayerControl.Instance.GetPlayerTransform().position);
		}
        // Guarantees at least one waypoint, since later steps read playerTrack[0].
        if(playerTrack.Count == 0)
        {
            playerTrack.Add(PlayerControl.Instance.GetPlayerTransform().position);
        }
    }

    void UpdateChaserLocation(float movement)
    {
	    // Hops through every waypoint closer than the remaining movement; if the trail empties,
	    // the player's current position becomes the last waypoint and movement is capped so the
	    // chaser cannot overshoot it.
	    while(Vector3.Distance(transform.position, playerTrack[0]) < movement)
	    {
            movement -= Vector3.Distance(transform.position, playerTrack[0]);
            transform.position = playerTrack[0];
	        playerTrack.RemoveAt(0);
            if (playerTrack.Count == 0)
            {
                playerTrack.Add(PlayerControl.Instance.GetPlayerTransform().position);
                movement = Mathf.Clamp(movement, 0, Vector3.Distance(transform.position, playerTrack[0]));
	        }
        }
        Vector3 newLoc = Vector3.MoveTowards(transform.position, playerTrack[0], movement);
		transform.position = newLoc;
    }
    
    void RefreshDistance()
    {
		// Sums chaser to first waypoint, last waypoint to player, and every gap between waypoints.
		distance = Vector3.Distance(transform.position, playerTrack[0]);
        distance += Vector3.Distance(playerTrack[playerTrack.Count-1], PlayerControl.Instance.GetPlayerTransform().position);
        for(int i = 1; i < playerTrack.Count; i++)
        {
            distance += Vector3.Distance(playerTrack[i - 1], playerTrack[i]);

	    }
        Chaser.Instance.nowDistance = distance;
    }

    //refresh the flip 
    void RefreshFlip()
    {
        bool flip = false;
        // Flips the sprite when the next waypoint lies to the right.
        if (transform.position.x < playerTrack[0].x)
        {
            flip = true;
        }
        sprite.flipX = flip;
    }
}
