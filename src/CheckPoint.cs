/*
 * Adds this object's world position to the respawn checkpoint list each time it is enabled.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {
  void OnEnable()
  {
    RespawnPoint.Instance.RegisterCheckpoint(this.transform.position);
  }
}
