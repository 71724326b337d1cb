using UnityEngine;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// A chunk made of pooled segments from its description's segment sets, laid end to end: each
/// segment's begin sits on the previous one's end, and the chunk ends where the last one ends.
/// </summary>
public class CompositeChunk : AbstractChunk
{
	public ChunkDescription description;
	public List<Segment> segments;

	public void Build(ChunkDescription desc, int chunkIndex)
	{
		description = desc;
		Build(chunkIndex);
	}

	public override void Build(int chunkIndex)
	{
		Vector3 cursor = begin.localPosition;
		foreach (Segments set in description.segments)
		{
			// Repeats are only avoided within one chunk.
			set.Reset();
			// maxCount itself can be chosen, since the upper bound of Range is excluded.
			int count = SingletonBehaviour<Pseudorandom>.Instance.Range(set.minCount, set.maxCount + 1);
			for (int i = 0; i < count; i++)
			{
				Segment segment = set.GetRandom();
				segment.transform.SetParent(transform);
				// Prepare may move the segment's end, so it is placed afterwards; it is woken last, so what
				// it holds sees its place as it enables.
				segment.Prepare(segments.Count, chunkIndex);
				segment.transform.localPosition = cursor - segment.begin.localPosition;
				segment.gameObject.SetActive(true);
				cursor = segment.transform.localPosition + segment.end.localPosition;
				segments.Add(segment);
			}
		}
		end.localPosition = cursor;
	}

	/// <summary>
	/// The lowest segment bottom, in the chunk's local space.
	/// </summary>
	public override float BottomPosition()
	{
		return segments.Min(s => s.transform.localPosition.y + s.GetLocalBottom());
	}

	public override void TearDown()
	{
		foreach (var segment in segments)
			segment.gameObject.PutBack();
		segments.Clear();
		gameObject.PutBack();
	}

	void Awake()
	{
		segments = new List<Segment>();
	}
}
