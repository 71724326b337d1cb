// The first four have movers (HeroMovieControl.HeroMovieAction); the portal actions only keep their paths.
public enum HeroMovieActions
{
	WALK_TO_CAVE,
	CAVE_WALK_IN,
	HELICOPTER_WALK_TO,
	HELICOPTER_JUMP,
	ENTER_PORTAL,
	EXIT_PORTAL
}
