/*
 * Each time this marker is enabled, it spawns one enemy at its position if the current level is at
 * least fromLevel. If both limit transforms are set, the enemy gets a random x between their x
 * positions and is kept inside that range. Otherwise the enemy spawns unbounded.
 */
using UnityEngine;

public class EnemySpawn : MonoBehaviour
{
  public Transform limitLeft;
  public Transform limitRight;
  public int fromLevel = 1;

  private void OnEnable()
  {
    if(SingletonBehaviour<Levels>.Instance.currentLevel < fromLevel)
    {
      return;
    }

    if(limitLeft != null && limitRight != null)
    {
      SingletonBehaviour<Enemies>.Instance.AddEnemy(transform.position, limitLeft.position.x, limitRight.position.x);
    }
    else
    {
      SingletonBehaviour<Enemies>.Instance.AddEnemy(transform.position);
    }
  }

  private void OnDrawGizmos()
  {
    Gizmos.DrawIcon(transform.position, "enemy.png");
  }
}
