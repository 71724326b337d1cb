// In the order of TutorialView.tutorialTranslations.
public enum TutorialNames
{
	JUMPING,
	WALKING,
	WALL_JUMPING,
	SLIDING,
	ENEMY_KILL
}
