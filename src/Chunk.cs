using UnityEngine;

public class Chunk:MonoBehaviour
{
	public Transform start;
	public Transform end;

	public float getWidth ()
	{
		// The width is the distance between the start and end anchors.
		return Mathf.Abs (end.localPosition.x - start.localPosition.x);
	}

	public void PlaceAfterChunk(Chunk previousChunk)
	{
		// Shifts this chunk so that its start anchor lands on the previous chunk's end anchor.
		transform.position = previousChunk.end.position - start.localPosition;
	}
}
