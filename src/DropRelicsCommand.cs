/*
 * Ordered command step that asks the relic manager to scatter relics the player does not yet have.
 */
using UnityEngine;

public class DropRelicsCommand : OrderedCommand {

  public override void Execute()
  {
    Relics.Instance.DropRelics();
  }
}
