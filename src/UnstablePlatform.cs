/*
 * A platform of up to segments.Length blocks that crumble one by one, front first, after the
 * player lands on it. Build lays the active blocks side by side, sets the time per block and sizes
 * the collider. Update then advances a countdown while landedOn is set, drops blocks as the
 * remaining time runs out, and shrinks the collider to cover only the blocks still standing. Each
 * block shakes before it falls.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.Assertions;

public class UnstablePlatform : MonoBehaviour 
{
	public int initialWidth;
	public int nowWidth;

	public float height;
	public float platformTime;

	[Range(0 , 1)]
	public float fallTimeToStableTimeRatio;

	public UnstablePlatformBlock[] segments;

	public float segmentWidth;
	public BoxCollider2D ground;

	public PlatformLandedOn landedOn;
	public float singleFallTime;
	public float countdown;


	public float Build(int width, float h , float sX , float pTime)
	{
		platformTime = pTime;
		segmentWidth = Mathf.Abs(segments[0].end.localPosition.x - segments[0].begin.localPosition.x);		
		// Clamped to 1..segments.Length, so there is always at least one block and never more
		// blocks than exist.
		width = Mathf.Clamp(width , 1 , segments.Length);

		initialWidth = width;
		nowWidth = initialWidth;

		height = h;

		transform.localPosition = new Vector2 (sX , height );

		for (int i = 0; i < segments.Length; i++)
		{
			if  (i + 1 > width) 
			{ 
				segments[i].gameObject.SetActive(false);
				continue;
			}
			else
			{				
				segments[i].gameObject.SetActive(true);
				// Centre of block i; for example, with a segment width of 1, block 2 sits at 2.5.
				float x = segmentWidth * 0.5f + (i * segmentWidth); 
				Vector3 local =  new Vector3(x, 0 , 0);



				segments[i].transform.localPosition = local;
			}
		}

		// Splits the platform time over the active blocks, using 95% of it on early levels with a
		// ratio above 0.1; for example, 2 s over 4 blocks gives 0.475 s.
		if (Levels.Instance.currentLevel < 4 && fallTimeToStableTimeRatio > 0.1f)
			singleFallTime = (platformTime * .95f)/ segments.Where(s => s.gameObject.activeSelf).Count();
		else
			singleFallTime = (platformTime )/ segments.Where(s => s.gameObject.activeSelf).Count();

		countdown = 0;
		UpdateCollider();

		return (width * segmentWidth);
	}

	private void UpdateCollider()
	{
		var off = ground.offset;
		var size = ground.size;
		var colliderWidth = (nowWidth) * segmentWidth;				
		// Keeps the right edge fixed while falls remove blocks from the left; for example, with 4
		// blocks of width 1 and 2 left, the centre is 3 and the width 2, covering 2..4.
		var colliderCenter = ((2*initialWidth - nowWidth) * 0.5f) * segmentWidth;

		off.x = colliderCenter;
		size.x = colliderWidth;			

		ground.offset = off;
		ground.size = size;
	}

	private void Update()
	{			
		if (landedOn.value == false)
			return;

		if (nowWidth == 0)

			return;
		
		countdown = countdown + Time.deltaTime;

		float delay , duration;

		if (Levels.Instance.currentLevel < 4)
		{
			delay = fallTimeToStableTimeRatio;
			duration = platformTime;
		}
		else
		{
			delay = 0;
			duration = platformTime;
		}

		// Only the first block starts shaking here, once the delay has passed and before any block
		// has fallen; FallBlock starts each later block shaking.
		if (countdown - delay  > 0 && segments[0].isShaking == false && nowWidth == initialWidth)		
			segments[0].StartShake();

		// Drops blocks while the standing ones would need more time than remains, and can drop
		// several in one frame; for example, 4 blocks at 0.475 s against 2 s makes the first fall
		// 0.1 s after the delay and the second at 0.575 s.
		while (nowWidth > 0 && nowWidth * singleFallTime > duration - (countdown - delay)) 
		{
			var nextIndex = initialWidth - nowWidth;
			FallBlock(nextIndex);
		}

		UpdateCollider();
	}

	private void FallBlock(int index)
	{
		segments[index].StartCollapse();
		if (index + 1 < segments.Length && segments[index + 1].gameObject.activeSelf == true)
			segments[index + 1].StartShake();

		nowWidth--;
	}
}
