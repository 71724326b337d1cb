using UnityEngine;
using System.Linq;

[CreateAssetMenu(fileName="New Segment Set", menuName="Segment Set")]
public class SegmentSet : ScriptableObject
{
	[Header("Segments")]
	public string[] segments;

	[Header("Params")]
	public string lastGivenSegment;
	public bool excludeLastGivenSegment;

	public void Prepare()
	{
		lastGivenSegment = null;
	}

	public Segment GetRandom()
	{
		// With the exclude flag, skips the previous segment and picks randomly among the rest; with
		// only one segment, the second call then finds nothing.
		var randomSegment = segments.Where(s => !excludeLastGivenSegment || s != lastGivenSegment).OrderBy(s => Random.value).FirstOrDefault();

		if(randomSegment == null)
		{
			CDebug.Log("ERROR in SegmentSet - no segment to give!");
			return null;
		}

		lastGivenSegment = randomSegment;
		var obj = SingletonBehaviour<ObjectPool>.Instance.GetObject(randomSegment);
		return obj.GetComponent<Segment>();
	}
}
