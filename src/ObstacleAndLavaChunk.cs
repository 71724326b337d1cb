/*
 * A chunk that switches prebuilt obstacle and lava children on or off on each build, allowing
 * harder pieces only further into the run.
 */
using UnityEngine;

public class ObstacleAndLavaChunk : AbstractChunk
{
    public GameObject obstaclesBasic;
    public GameObject obstaclesAdvanced;

	public GameObject lava;
	public GameObject groundInsteadLava;
	
    public override void Build(int chunkIndex)
    {
        DoObstaclesBasic(chunkIndex > 0);
		// Advanced obstacles need chunk index 3 or more plus a coin flip; basic ones appear from
		// index 1.
		DoObstaclesAdvanced(chunkIndex > 2 && Random.value > 0.5f);
		DoLava(chunkIndex > 0 && Random.value > 0.5f);
    }

	public override float BottomPosition()
	{
		return 0;
	}

    public override void TearDown()
    {
		gameObject.PutBack();	
	}



    private void DoObstaclesBasic(bool doIt)
    {
        obstaclesBasic.SetActive(doIt);
    }
	
	private void DoObstaclesAdvanced(bool doIt)
	{
		obstaclesAdvanced.SetActive(doIt);
	}

	private void DoLava(bool doIt)
	{
		// Lava and the ground that replaces it are exclusive, so exactly one of the two is active.
		lava.SetActive(doIt);
		groundInsteadLava.SetActive(!doIt);
	}
}
