/*
 * An ordered command that, when executed, asks the Enemies singleton to collect its spawned
 * enemies.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectEnemiesCommand : OrderedCommand
{
  #region implemented abstract members of OrderedCommand
  public override void Execute()
  {
    SingletonBehaviour<Enemies>.Instance.CollectEnemies();
  }
  #endregion
}
