/*
 * A serializable set of segment names that hands out a random pooled Segment, optionally never
 * repeating the same name twice in a row until Reset.
 */
using UnityEngine;
using System.Linq;

[System.Serializable]
public class Segments
{
	public string[] segments;

    public int minCount;
    public int maxCount;

	public bool disableRepeating;
	public int repeatFromLevel;

	public string lastSegmentName;

	public void Reset()
	{
		lastSegmentName = null;
	}

    public Segment GetRandom()
    {
		// Sorts the names by random key and takes the first; the result is null only when no name
		// differs from the last one given, as with an empty array.
		string sName = segments.Where(s => s != lastSegmentName ).OrderBy(s => Pseudorandom.Instance.Value()).FirstOrDefault();

		if (sName == null)
		{
			CDebug.Log("ERROR in SegmentSet - no segment to give!");
            return null;
		}
        var go = ObjectPool.Instance.GetObject(sName);

        if (disableRepeating)
            lastSegmentName = sName;

        return go.GetComponent<Segment>();  
    }

}
