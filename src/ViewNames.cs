/// <summary>
/// The views the ViewSwitcher moves between; each ViewData names the one it is.
/// </summary>
public enum ViewNames
{
	MENU,
	HERO_SELECT,
	HERO_UNPACK,
	MORE_COINS,
	FREE_GIFT,
	SPECIAL_OFFER,
	PLATFORMER,
	NEXT_LEVEL,
	GAME_OVER,
	HERO_GRID
}
