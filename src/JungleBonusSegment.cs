/*
 * Segment whose rope swing direction alternates by segment index: even gives -1, odd gives 1. Its
 * local bottom is always zero.
 */
using UnityEngine;

public class JungleBonusSegment : Segment
{

    public RopeSwingControl ropeSwing;

    public override void Prepare(int segmentIndex, int chunkIndex)
    {
        ropeSwing.swingDir = (segmentIndex % 2 == 0) ? -1 : 1;
    }


    public override float GetLocalBottom()
    {
        return 0;
    }
}
