/*
 * Keeps live enemies as children of one container. Each spawn takes an object from the pool by the
 * current level's enemy name, parents it to the container, places it and activates it. Collecting
 * calls PutBackChildren on the container. enemyCount is re-read from the container's child count
 * after every add or collect, not incremented.
 */
using System.Collections.Generic;
using UnityEngine;

public class Enemies : SingletonBehaviour<Enemies>
{
  public GameObject enemyContainer;
  public List<string> enemyNames;
  public int enemyCount;

  public void CollectEnemies()
  {
    enemyContainer.PutBackChildren();
    enemyCount = enemyContainer.transform.childCount;
  }

  public void AddEnemy(Vector3 position)
  {
    GameObject enemy = GetEnemy();
    // Parenting under the container is what makes the enemy part of the set that CollectEnemies
    // puts back.
    enemy.transform.SetParent(enemyContainer.transform);
    enemy.transform.position = position;
    enemy.gameObject.SetActive(true);

    enemyCount = enemyContainer.transform.childCount;
  }

  public void AddEnemy(Vector3 position, float limitLeft, float limitRigh)
  {
    // Only x is randomised between the limits, while y and z come from the given position; limits
    // -2 and 3 give any x from -2 to 3.
    position.x = Random.Range(limitLeft, limitRigh);
    GameObject enemy = GetEnemy();
    enemy.transform.SetParent(enemyContainer.transform);
    enemy.transform.position = position;
    enemy.gameObject.SetActive(true);
    // Limit must follow SetActive(true), because EnemyMovementController clears its limits flag in
    // OnEnable and would undo an earlier call.
    enemy.GetComponent<EnemyMovementController>().Limit(limitLeft, limitRigh);

    enemyCount = enemyContainer.transform.childCount;
  }

  private GameObject GetEnemy()
  {
    return SingletonBehaviour<ObjectPool>.Instance.GetObject(SingletonBehaviour<Chunks>.Instance.currentLevel.enemyName);
  }
}
