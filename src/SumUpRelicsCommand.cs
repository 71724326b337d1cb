/*
 * Ordered command step that merges this run's relic pickups into saved ownership.
 */
using UnityEngine;

public class SumUpRelicsCommand : OrderedCommand {

  public override void Execute () {
    Relics.Instance.SumUpRelics();
  }
}
