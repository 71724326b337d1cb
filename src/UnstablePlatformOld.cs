/*
 * Builds a three-tier platform from pooled blocks and drops the blocks one by one after the hero
 * lands on it. Build lays each tier narrower and lower than the one above, and the top tier backs
 * a box collider. Update then drops blocks at an even rate, lowest tier first, and resizes the
 * collider to the top blocks that remain.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

[RequireComponent(typeof(PlatformLandedOn))]
public class UnstablePlatformOld : MonoBehaviour
{
	public float fallTime;

	public string[] buildingBlocksWidth;

	public string[] buildingBlocksDeco;

	public List<UnstablePlatformBlock> firstLevelBlocks, nextLevelBlocks, thirdLevelBlocks;

	public int allBlocks;

	public BoxCollider2D edgeCollider;

	public PlatformLandedOn landedOn;

	void Awake()
	{
		landedOn = GetComponent <PlatformLandedOn> ();
		firstLevelBlocks = new List<UnstablePlatformBlock> ();
		nextLevelBlocks = new List<UnstablePlatformBlock> ();
		thirdLevelBlocks = new List<UnstablePlatformBlock> ();
	}

	public void Build(float width, float collapseTime)
	{
		float firstLevelTime = collapseTime * 0.4f;
		float nextLevelTime = collapseTime * 0.3f;
		float thirdLevelTime = collapseTime * 0.3f;

		Vector3 placingPosition = Vector3.zero;

		int blocks = 0;

		blocks = Build (firstLevelBlocks, width, placingPosition, nextLevelTime + thirdLevelTime, firstLevelTime, blocks);

		// Lower tiers are narrower and centered: width 6 gives a second tier 4.02 wide starting at
		// x 0.99, and a third about 2.69 wide starting near 1.65.
		float levelWidth = width * 0.67f;

		placingPosition = Vector3.zero;
		placingPosition.y -= 0.15f;
		placingPosition.x += (width - levelWidth) * 0.5f;

		blocks = Build (nextLevelBlocks, levelWidth, placingPosition, thirdLevelTime, nextLevelTime, blocks);

		levelWidth *= 0.67f;

		placingPosition = Vector3.zero;
		placingPosition.y -= 0.3f;
		placingPosition.x += (width - levelWidth) * 0.5f;

		allBlocks = Build (thirdLevelBlocks, levelWidth, placingPosition, 0, thirdLevelTime, blocks);

		// allBlocks counts every tier because blocks carries over between the calls; fallTime 3
		// with 6 blocks gives 0.5 seconds per block.
		singleFall = fallTime / allBlocks;

		UpdateCollider ();
	}

	public void TearDown()
	{
		base.gameObject.PutBackChildren ();
		firstLevelBlocks.Clear ();
		nextLevelBlocks.Clear ();
		thirdLevelBlocks.Clear ();

		base.gameObject.PutBack ();
	}

	int Build(List<UnstablePlatformBlock> container, float width, Vector3 placingPosition, float baseCollapseTime, float spanCollapseTime, int blocks)
	{
		Transform t;

		float placed = 0;

		while(placed < width)
		{
			// The running count alternates building and decorative blocks across tiers, and odd
			// counts are decorative.
			bool deco = blocks % 2 == 1;

			UnstablePlatformBlock b = deco ? GetDecoBlock() : GetBuildingBlock();

			t = b.transform;
			
			t.SetParent (transform);

			// Offsetting by begin places the block's begin marker at placingPosition, and the next
			// block starts at this block's end.
			t.localPosition = placingPosition - b.begin.localPosition;

			placed += b.end.localPosition.x - b.begin.localPosition.x;

			b.Set (1000 - blocks);

			b.gameObject.SetActive (true);

			container.Add (b);

			blocks += 1;
			placingPosition += b.end.localPosition - b.begin.localPosition;
		}

		return blocks;
	}

	void OnEnable()
	{
		countdown = 0;
	}

	float countdown;
	float singleFall;

	void Update()
	{
		if (!landedOn.value)
			return;

		if(!firstLevelBlocks.Any ())
			return;

		countdown += Time.deltaTime;

		int firstBlocksCount = firstLevelBlocks.Count;
		
		// Drops blocks until the remaining ones fit the time left. With 6 blocks at 0.5 each and
		// fallTime 3, at countdown 0.1 the check 3 > 2.9 drops one, then 2.5 > 2.9 fails, so the
		// next block falls after 0.5.
		while (AllCount () > 0 && AllCount () * singleFall > fallTime - countdown) 
		{
			// The parity of the remaining count alternates which end loses a block; even counts
			// take the first block.
			bool even = AllCount () % 2 == 0;

			if (thirdLevelBlocks.Any ())
				Fall (thirdLevelBlocks, !even);
			else if (nextLevelBlocks.Any ())
				Fall (nextLevelBlocks, !even);
			else if (firstLevelBlocks.Any ())
				Fall (firstLevelBlocks, !even);
		}

		// Resizes only when top blocks fell and some remain, because UpdateCollider needs a first
		// and a last block.
		if (firstLevelBlocks.Count != firstBlocksCount && firstLevelBlocks.Any ()) //if we moved any blocks to falling
			UpdateCollider ();

		if (!firstLevelBlocks.Any ()) //when last block is falling, so there is nothing to update
			edgeCollider.enabled = false;
	}

	int AllCount()
	{
		return firstLevelBlocks.Count + nextLevelBlocks.Count + thirdLevelBlocks.Count;
	}

	void Fall(List<UnstablePlatformBlock> from, bool fromEnd)
	{
		UnstablePlatformBlock toFall = fromEnd ? from.Last () : from.First ();

		toFall.StartCollapse ();
		from.Remove (toFall);
	}

	UnstablePlatformBlock GetBuildingBlock()
	{
		return GetRandomBlock (buildingBlocksWidth);
	}

	UnstablePlatformBlock GetDecoBlock()
	{
		return GetRandomBlock (buildingBlocksDeco);
	}

	UnstablePlatformBlock GetRandomBlock(string[] from)
	{
		GameObject go = SingletonBehaviour<ObjectPool>.Instance.GetObject (from [Random.Range (0, from.Length)]);
		
		return go.GetComponent<UnstablePlatformBlock>();
	}

	void UpdateCollider()
	{
		if (!edgeCollider.enabled)
			edgeCollider.enabled = true;

		// The ends are measured relative to the platform position, and the box is 0.2 high with
		// its top at the platform origin.
		Vector2 _begin = firstLevelBlocks.First().begin.position - transform.position;
		Vector2 _end = firstLevelBlocks.Last().end.position - transform.position;
		
		edgeCollider.size = new Vector2(_end.x - _begin.x, 0.2f);

		float offsetX = _begin.x + edgeCollider.size.x * 0.5f;

		edgeCollider.offset = new Vector2(offsetX, -edgeCollider.size.y * 0.5f);
	}
}
