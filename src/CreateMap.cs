/*
 * Rebuilds the map on each enable with minChunks to maxChunks chunks inclusive, hence the +1 on
 * the int range's exclusive upper bound.
 */
using UnityEngine;

public class CreateMap : MonoBehaviour
{
	public int minChunks;
	public int maxChunks;

	void OnEnable ()
	{
		gameObject.PutBackChildren ();
		MapGenerator.Instance.MakeMap (transform, Random.Range (minChunks, maxChunks + 1));
	}
}
