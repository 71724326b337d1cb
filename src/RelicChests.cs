/*
 * Singleton that tracks chest unlocks. For each chest index, progresses holds the number of heroes
 * needed and prizes holds the coin prize. The number of chests equals the number of medals.
 * GetUnlock pays the prize, marks those heroes, raises the count, reports it and saves. Only the
 * unlock count is stored.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using SVGImporter;

public class RelicChests : SingletonBehaviour<RelicChests> {
  public List<SVGAsset> medals;
  public List<string> chests;
  public List<ObscuredInt> progresses;
  public List<ObscuredInt> prizes;
  private string CHESTRELIC_NUMBER_UNLOCKED = "CHESAUIDBNEPO*(^&)_(*";
  private string CHESTRELIC_CURREN_PROGRESS = "CHEasfvSPROA2AB((V_A)";
  public int numberUnlocked;


  public int currentProgress
  {
    // Unmarked heroes are capped at the current goal so UnlockAvailable can test for equality:
    // goal 5 with 7 unmarked heroes gives 5. The cheat flag returns the full goal. The lookup uses
    // numberUnlocked as an index into progresses.
    get { return SingletonBehaviour<Cheats>.Instance.alwaysUnlockedRelic ? this.progresses[this.numberUnlocked] : Mathf.Min(Heroes.Instance.GetNumberOfUnmarkedHeroes(), this.progresses[this.numberUnlocked]); }
    // Writes are ignored; the value is always worked out from heroes.
    set { }
  }


  public Command analyticsCommand;
  /*Load and save for progress of unlocking chests.*/

  protected override void Awake()
  {
    base.Awake();
    this.Load();
  }
  public int NumberOfUnlocked()
  {
    return this.numberUnlocked;
  }
  public bool UnlockAvailable()
  {
    // The cheat flag grants unlocks without progress, but still stops at the maximum.
    if (SingletonBehaviour<Cheats>.Instance.alwaysUnlockedRelic && !this.HasMaxUnlocks())
      return true;
    if (this.HasMaxUnlocks())
      return false;
    return this.currentProgress == this.NeededForUnlock(this.numberUnlocked);
  }
  public void GetUnlock()
  {
    SingletonBehaviour<Coins>.Instance.AddCoins(this.GetPrize(this.numberUnlocked), false);
    int heroesCount = this.NeededForUnlock(this.numberUnlocked);
    SingletonBehaviour<Heroes>.Instance.Mark(heroesCount, this.numberUnlocked);
    this.numberUnlocked++;
    SingletonBehaviour<SocialLocalUpdater>.Instance.ReportScore(this.numberUnlocked, TopTables.runventure_total_treasures);
    // Reports the index of the chest just unlocked, which is one less than the new count.
    Community.Instance.ReportTresureAchievement(this.numberUnlocked -1);
    this.analyticsCommand.Execute();
    // Saving happens last, after the coins, marks and reports.
    this.Save();
  }
  public bool HasMaxUnlocks()
  {
    return this.numberUnlocked == this.MaxUnlocks();
  }
  public int MaxUnlocks()
  {
    return this.medals.Count;
  }
  public int NeededForUnlock(int ofIndex)
  {
    return this.progresses[ofIndex];
  }
  public SVGAsset GetMedalImage(int ofIndex)
  {
    return this.medals[ofIndex];
  }
  public string GetChestVisual(int ofIndex)
  {
    // Unlike the other getters, this one clamps, so indexes past the end reuse the last entry.
    ofIndex = Mathf.Clamp(ofIndex, 0, this.chests.Count - 1);
    return this.chests[ofIndex];
  }
  public int GetPrize(int ofIndex)
  {
    return this.prizes[ofIndex];
  }
  void Save()
  {
    ObscuredPrefs.SetInt(this.CHESTRELIC_NUMBER_UNLOCKED, this.numberUnlocked);
  }
  void Load()
  {
    // A first run with nothing saved starts at zero unlocked.
    this.numberUnlocked = ObscuredPrefs.GetInt(this.CHESTRELIC_NUMBER_UNLOCKED, 0);
  }
}
