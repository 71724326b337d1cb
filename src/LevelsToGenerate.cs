/// <summary>
/// Which levels Chunks builds: the normal sequence, only the corridor, or Cheats.testLevel.
/// </summary>
public enum LevelsToGenerate
{
	NORMAL,
	CORRIDOR,
	TEST
}
