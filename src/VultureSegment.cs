/*
 * Each Prepare sets alt by a coin flip, ignoring both indices.
 */
using UnityEngine;

public class VultureSegment : SimpleSegment
{
    public bool alt;

    public override void Prepare(int segmentIndex, int chunkIndex)
    {
        alt = UnityEngine.Random.value > 0.5f;
    }
}
