/*
 * Gathers every Command component on this object in Awake and runs them in that order when SumUp
 * is called. The Awake list replaces anything set in the inspector.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SumUpGameResults : MonoBehaviour
{
  public List<Command> summaryParts;

  private void Awake()
  {
    summaryParts = GetComponents<Command>().ToList();
  }

  public void SumUp()
  {
    foreach(Command command in summaryParts)
    {
      command.Execute();
    }
  }
}
