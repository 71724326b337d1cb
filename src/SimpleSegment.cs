/*
 * Segment that does no preparation and reports a local bottom of zero.
 */
using UnityEngine;

public class SimpleSegment : Segment
{
	public override void Prepare(int segmentIndex, int chunkIndex)
	{

	}

	public override float GetLocalBottom () 
	{
		return 0;
	}
}
