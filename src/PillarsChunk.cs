/*
 * Builds a chunk by pulling random pillar prefabs from the object pool and laying them end to end,
 * placing each pillar's begin at the previous pillar's end. The running startPoint tracks where
 * the next pillar begins and finally becomes the chunk's end point. TearDown returns every pillar
 * and then the chunk itself to the pool, and resets startPoint for the next build.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using DG.Tweening;

public class PillarsChunk : AbstractChunk 
{
    public int maxPillars;

    public List<Pillar> pillars;
    public string[] segments;

    public float minRepeatRate;
    public float maxRepeatRate;

    private Vector3 startPoint;
    
    public override void Build(int chunkIndex)
    {        
        // The count grows with chunk index: index 0 always gives 1, index 3 gives 1 to 4, and
        // maxPillars caps the result.
        for (int i = 0, pillarCount = Mathf.Clamp(Random.Range(1, chunkIndex + 2), 1, maxPillars); i < pillarCount; i++)
            AddPillar(chunkIndex);

        begin.localPosition = Vector3.zero;

        end.localPosition = startPoint;
    }

    public override float BottomPosition()
    {
        return 0;
    }

    public override void TearDown()
    {
        startPoint = Vector3.zero;

        foreach (var pillar in pillars)
            pillar.gameObject.PutBack();

        pillars.Clear();

        gameObject.PutBack();
    }

    private void Awake()
    {
        pillars = new List<Pillar>();
        startPoint = Vector3.zero;
    }
    
    private void AddPillar(int chunkIndex)
    {
        var pillarObject = ObjectPool.Instance.GetObject(segments[Random.Range(0, segments.Length)]);

        var pillar = pillarObject.GetComponent<Pillar>();

        pillarObject.transform.SetParent(transform);
        // Offsets by the pillar's own begin marker so that marker lands exactly on startPoint.
        pillarObject.transform.localPosition = startPoint - pillar.begin.localPosition; 

        // Each pillar gets its own random period between the chunk's minimum and maximum.
        var repeatTime = Random.Range(minRepeatRate, maxRepeatRate);

        pillar.Set(repeatTime);
        pillarObject.SetActive(true);

        // Advances by the pillar's begin-to-end span so the next pillar joins at this one's end.
        startPoint += pillar.end.localPosition - pillar.begin.localPosition;
        pillars.Add(pillar);
    }
}
