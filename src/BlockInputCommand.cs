/// <summary>
/// Executing this command copies the block field into the shared ViewSwitcher's blockView flag.
/// </summary>
public class BlockInputCommand : Command
{
	public bool block;

	public override void Execute ()
	{
		SingletonBehaviour<ViewSwitcher>.Instance.blockView = block;
	}
}
