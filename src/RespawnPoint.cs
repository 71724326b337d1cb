/*
 * Singleton that holds the respawn point and the checkpoints registered so far. It sets the point
 * either to the level start or to the nearest checkpoint behind the player. It copies the point
 * onto a transform.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class RespawnPoint : SingletonBehaviour<RespawnPoint> {
  public Vector3 currentRespawnPoint;
  public List<Vector3> checkPoints;
  public Transform respawnPointTransform;

  public void SetLevelRespawnPoint()
  {
    this.SetRespawnPoint(Chunks.Instance.currentLevel.respawnPointLocation);
  }
  public void SetNearestRespawnPoint(Vector3 playerPosition)
  {
    // Keeps checkpoints strictly left of the player and takes the largest x. Checkpoints at 10, 30
    // and 50 with the player at 40 give 30; with none behind, the level start is used.
    List<Vector3> filtered = this.checkPoints.Where(cp => cp.x < playerPosition.x)
      .OrderBy(cp => cp.x)
      .Reverse()
      .ToList();
    this.SetRespawnPoint(filtered.Any() ? filtered.First() : Chunks.Instance.currentLevel.respawnPointLocation);
  }
  public void ResetCheckpoints()
  {
    this.checkPoints.Clear();
  }
  public void RegisterCheckpoint(Vector3 checkpoint)
  {
    this.checkPoints.Add(checkpoint);
  }
  void SetRespawnPoint(Vector3 point)
  {
    this.currentRespawnPoint = point;
    this.respawnPointTransform.position = this.currentRespawnPoint;
  }
  protected override void Awake()
  {
    base.Awake();
    // The list is created here, so checkpoints can only register after this Awake.
    this.checkPoints = new List<Vector3>();
  }
}
