/*
 * Orients the path for entering or exiting a portal, reversing it only when the direction changes.
 */
using UnityEngine;

public class PortalPath : HeroMovieActionPathSetter {
	public void SetAs(bool enterance) {
		HeroMovieActions dir = enterance ? HeroMovieActions.ENTER_PORTAL : HeroMovieActions.EXIT_PORTAL;

		if(forAction != dir) {
			path.Reverse();
		}

		forAction = dir;
	}
}
