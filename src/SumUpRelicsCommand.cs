using UnityEngine;

public class SumUpRelicsCommand : Command {

  public override void Execute () {
    Relics.Instance.SumUpRelics();
  }
}
