/*
 * Prepares a segment of unstable platforms. It picks how many to use from the level, lays each one
 * after a random gap with a random height, length and fall time, then places the end marker and
 * stretches the water under the whole span. Gaps shrink and fall times shorten as level and
 * difficulty rise, while the first chunks and the first segment get slightly easier values.
 * startWalk adds up the gaps and the width each platform's Build returns, so platforms follow one
 * another from left to right.
 */
using UnityEngine;
using DG.Tweening;

public class UnstablePlatformSegment : Segment 
{
	public int maxPlatformLength;
	public int minPlatformLength;

	public float maxPlatformGap;
	public float minPlatformGap;

	public float minPlatformHeight;
	public float maxPlatformHeight;

	public int maxPlatforms;

	public float minPlatformTime;
	public float maxPlatformTime;

	public UnstablePlatform[] platforms;
	public float bottomHeight = -1.4f;

	public StrechableWater water;

	public override void Prepare(int segmentIndex, int chunkIndex)
	{				
		if (Levels.Instance.currentLevel > 9)
			maxPlatforms = 12;
		
		// From level 2 up this value reaches maxPlatforms and is capped there, so only low levels
		// allow up to two fewer; for example, level 1 with a max of 8 gives 7 to 8.
		int minPlatforms = maxPlatforms - 2 + Levels.Instance.currentLevel;
		if (minPlatforms > maxPlatforms) minPlatforms = maxPlatforms;

		int platformsNum = Pseudorandom.Instance.Range(minPlatforms , maxPlatforms + 1);

		// Always at least 2 and never more than the platforms available.
		platformsNum = Mathf.Clamp( platformsNum , 2 , platforms.Length);

		Debug.Log("Has platforms num: " + platformsNum);

		int maxLength = maxPlatformLength;
		int minLength = minPlatformLength;

		float maxGap = maxPlatformGap;
		float minGap = minPlatformGap;

		// Takes 0.05 per level off both gap bounds, reaching the 0.5 cap at level 10.
		float gapsSubstract = (Levels.Instance.currentLevel * 0.05f);
		gapsSubstract = Mathf.Clamp(gapsSubstract , 0 , 0.5f);

		maxGap = maxGap - gapsSubstract;
		minGap = minGap - gapsSubstract;

		// Narrows the gap range from both sides for the first three chunks.
		if (chunkIndex < 3)
		{
			maxGap = maxGap - 0.1f;
			minGap = minGap + 0.1f;
		}
			
		float maxTime = maxPlatformTime;
		float minTime = minPlatformTime;

		if (segmentIndex == 0)
		{
			maxTime = maxTime + 0.2f;
			minTime = minTime + 0.1f;
		}

		if (chunkIndex < 3)
		{
			maxTime = maxTime + 0.1f;
			minTime = minTime + 0.1f;
		}
			
			
		float startWalk = 0f;

	
		
		for (int i = 0 ; i < platforms.Length ; i++)
		{
			if (i >= platformsNum) 				
				platforms[i].gameObject.SetActive(false);			
			else
			{
				float gap = Pseudorandom.Instance.Range( minGap , maxGap ); 
				float height = Pseudorandom.Instance.Range(minPlatformHeight , maxPlatformHeight);
				int length = Pseudorandom.Instance.Range( minLength , maxLength );
				// The last three platforms use shorter bounds, 2 less at the low end and 4 less at
				// the high end; Build clamps any result to at least 1 block.
				if (i + 3 >= platformsNum) length = Pseudorandom.Instance.Range( minLength -2, maxLength - 4);
				float time = Pseudorandom.Instance.Range( minTime , maxTime );
				// Each difficulty step takes 5% off the time; for example, difficulty 2 multiplies
				// it by 0.9.
				time = time * (1f - 0.05f * (int) Levels.Instance.CurrentDifficulty());

				// The first platform gets only half a gap before it, matching the half gap added
				// after the last platform.
				startWalk += i == 0? gap * 0.5f : gap;

				startWalk += platforms[i].Build( length , height + begin.transform.localPosition.y, startWalk, time);				
				platforms[i].gameObject.SetActive(true);
			}						


		}

		startWalk += Pseudorandom.Instance.Range( minGap , maxGap ) * 0.5f ;

		end.transform.localPosition = new Vector3(startWalk , end.transform.localPosition.y , end.transform.localPosition.z);

		begin.transform.localPosition = new Vector3(0, begin.transform.localPosition.y, begin.transform.localPosition.z);

		// The water spans the whole segment and is centred on it.
		float width = end.transform.localPosition.x - begin.transform.localPosition.x;
			
		float center = width * 0.5f;
		water.Set(width , center);

	}

	public override float GetLocalBottom()
	{
		return 0;
	}
}
