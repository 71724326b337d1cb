/*
 * Forfeits the game, but does nothing while the time scale is zero.
 */
using UnityEngine;

public class ForfeitGameCommand : Command
{
  public override void Execute()
  {
    if (Time.timeScale == 0.0f) { return; }
    SingletonBehaviour<ForfeitGame>.Instance.Forfeit();
  }
}
