// The first four index the path slots of HeroMovieControl; the portal actions fall outside them.
public enum HeroMovieActions
{
	WALK_TO_CAVE,
	CAVE_WALK_IN,
	HELICOPTER_WALK_TO,
	HELICOPTER_JUMP,
	ENTER_PORTAL,
	EXIT_PORTAL
}
