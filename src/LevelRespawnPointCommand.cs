/*
 * Ordered command step that moves the respawn point to the current level's start location.
 */
using UnityEngine;

public class LevelRespawnPointCommand : OrderedCommand {

  public override void Execute()
  {
    RespawnPoint.Instance.SetLevelRespawnPoint();
  }
}
