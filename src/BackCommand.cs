/// <summary>
/// Executing this command calls Back on the shared ViewSwitcher instance.
/// </summary>
public class BackCommand : Command 
{
	public override void Execute () 
	{
		SingletonBehaviour<ViewSwitcher>.Instance.Back();
	}
}
