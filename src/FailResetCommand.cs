/*
 * An ordered command that clears Fail's finished flag, so the next death is handled again.
 */
using UnityEngine;

public class FailResetCommand : OrderedCommand
{
  #region implemented abstract members of OrderedCommand
  public override void Execute()
  {
    SingletonBehaviour<Fail>.Instance.Reactivate();
  }
  #endregion
}
