/*
 * Shows one pooled marker at the distance stored in SlideboyPrefs.last when the hero comes near
 * it. Activate reads that distance and turns on the check in Update. Update places the marker once
 * the hero's total distance is within the activation distance. Deactivate returns the marker to
 * the pool and stops checking.
 */
using UnityEngine;

public class LastDisplay : SingletonBehaviour<LastDisplay>
{

	[Header ("Params")]
	public string lastPrefabName;
	public GameObject lastContainer;

	public float activationDistance;
	public float activationDistanceTv;

	[Header ("State")]
	public float lastX;
	public float lastMaxPlace;
	public bool working;

	public GameObject lastRepresentation;
		
	public void Activate ()
	{
		if (working)
		{
			Deactivate ();
		}
		lastX = GetLastX ();
		working = true;
	}

	public void Deactivate ()
	{
		if (lastRepresentation != null)
		{
			lastRepresentation.PutBack ();
			lastRepresentation = null;
		}
		working = false;
	}

	public void SetLastMaxPlace (float maxPlace)
	{
		lastMaxPlace = maxPlace;
	}

	void Update ()
	{
		if (!working)
			return;
		if (lastRepresentation != null)
			return;
		if (SlideboyPrefs.last == 0)
			return;

		float heroX = GetHeroX ();

		// Both values are total meters across levels. The last test skips a distance that lies in
		// an earlier level.
		if (Mathf.Abs (heroX - lastX) <= GetActivationDistance () && lastRepresentation == null && lastX>=Levels.Instance.metersRanInPreviousLevels)
		{
			PlaceLastRep ();
		}
	}

	void PlaceLastRep ()
	{
		lastRepresentation = ObjectPool.Instance.GetObject (lastPrefabName);
		lastRepresentation.transform.SetParent (lastContainer.transform);
		// Converts total meters back to world x, the inverse of GetHeroX. With 200 meters in
		// earlier levels and respawn x at 10, a last of 250 gives x 60.
		float forX = lastX - Levels.Instance.metersRanInPreviousLevels +Chunks.Instance.currentLevel.respawnPointLocation.x;
		if (forX> lastMaxPlace )
		{
			return ;
		}

		lastRepresentation.transform.position = new Vector3 (forX, PlayerControl.Instance.GetPlayerTransform().position.y, 0);
		lastRepresentation.SetActive (true);
	}

	float GetLastX ()
	{
		return SlideboyPrefs.last;
	}

	float GetHeroX ()
	{
		return PlayerControl.Instance.GetPlayerTransform().position.x + Levels.Instance.metersRanInPreviousLevels -  Chunks.Instance.currentLevel.respawnPointLocation.x;
	}

    protected override void Awake()
    {
        base.Awake();
        // Places no limit on the marker's position until SetLastMaxPlace is called.
        lastMaxPlace = float.MaxValue;
    }

    float GetActivationDistance ()
	{
		return TVDetect.Instance.isTV ? activationDistanceTv : activationDistance;
	}
}
