/*
 * Ends a run on request: it progresses the current hero, runs the forfeit command set, then
 * switches to the menu.
 */
using UnityEngine;

public class ForfeitGame : SingletonBehaviour<ForfeitGame>
{
  public CommandSet forfeitGameCommands;

  public void Forfeit()
  {
    SingletonBehaviour<Heroes>.Instance.ProgressCurrentHero();

    forfeitGameCommands.Execute();

    SingletonBehaviour<ViewSwitcher>.Instance.SwitchView(ViewNames.MENU);
  }
}
