using UnityEngine;

public class RelicsSummaryView : MonoBehaviour {
  public RelicView[] relics;
  void OnEnable()
  {
    int freshCount = 0;
    for (int j = 0; j < this.relics.Length; j++)
    {
      bool doIHaveThisRelic = Relics.Instance.relics[j];
      this.relics[j].SetHave(doIHaveThisRelic);
      // Collected this run but not yet saved means a new relic; freshCount spaces them out 0.5
      // seconds apart.
      if (Relics.Instance.relicsCollected[j] && !doIHaveThisRelic)
      {
        //one has been freshly unlocked and I need to show it
        this.relics[j].JustGotAnimation((((float)freshCount + 1) * 0.5f));
        freshCount++;
      }
    }
    // Must come after the loop, because merging makes the relics read as owned and no longer
    // fresh.
    Relics.Instance.SumUpRelics();
  }
}
