using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/*
 * This is the script for setting the path the Hero follows for a cut scene action
 */
public class HeroMovieActionPathSetter : MonoBehaviour
{
    // The action this is for, either walking or jumping
	public HeroMovieActions forAction;

    // The 'route' in which the hero travels which is made up of points
    /* 
        For example hero needs to walk up to a point then jump on top of another point which serves as a cliff's edge
     * Which is why it's plural, 'paths'!
     */
     public List<Transform> path;
		
	/// <summary>
	/// Paths register on enable, so HeroMovieControl must have run Awake first. The 0.35 lift
	/// matches the sprite's foot offset.
	/// </summary>
	void OnEnable()
	{
        // Get the positions of the points, raised slightly, and hand them over as the path for this action
		SingletonBehaviour<HeroMovieControl>.Instance.SetPath (forAction, path.Select(x => x.position + Vector3.up * 0.35f).ToList());
	}
}
