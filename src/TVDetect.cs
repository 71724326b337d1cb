using UnityEngine;

/// <summary>
/// Whether the game runs on a TV, which switches some views and distances.
/// </summary>
public class TVDetect : SingletonBehaviour<TVDetect>
{
	public bool isTV = false;
}
