/*
 * Abstract piece with begin and end markers, per-index preparation and a local bottom.
 */
using UnityEngine;

public abstract class Segment : MonoBehaviour
{
	public Transform begin, end;

	public abstract void Prepare(int segmentIndex, int chunkIndex);

	public abstract float GetLocalBottom();
}
