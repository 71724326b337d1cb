/*
 * Ordered command step that clears all registered checkpoints.
 */
using UnityEngine;

public class ResetRespawnPointsCommand : OrderedCommand {

  public override void Execute()
  {
    RespawnPoint.Instance.ResetCheckpoints();
  }
}
