/*
 * Singleton that keeps relics (owned, saved) and relicsCollected (picked up this run). DropRelics
 * spawns pooled relics for a random number of indexes that are neither owned nor collected.
 * Pickups set relicsCollected, and SumUpRelics merges them into relics and saves. Awake loads the
 * saved list and clears the run flags.
 */
using UnityEngine;
using System.Linq;

public class Relics : SingletonBehaviour<Relics> {
  public bool[] relics;
  public bool[] relicsCollected;
  public string relicPrefabName;
  public GameObject relicContainer;

  public void DropRelics()
  {
    this.relicContainer.PutBackChildren();

    // The count comes from Pseudorandom.Range(1, 3), and GetRelicsToCollect takes the lowest free
    // indexes first.
    int[] relicsToCollect = this.GetRelicsToCollect(Pseudorandom.Instance.Range(1, 3));

    if (!relicsToCollect.Any())
      return;

    foreach (var relicIndex in relicsToCollect)
    {
      var relicToDrop = ObjectPool.Instance.GetObject(this.relicPrefabName);
      // Placed before activation, so Relic.OnEnable sees the new index and the animation starts
      // from the final position.
      relicToDrop.GetComponent<Relic>().PlaceRelic(Chunks.Instance.RangeForRelicDrop(), relicIndex);
      relicToDrop.transform.SetParent(this.relicContainer.transform);
      relicToDrop.SetActive(true);
    }
  }
  public void CollectedRelic(int relicIndex)
  {
    this.relicsCollected[relicIndex] = true;
  }
  public bool IsRelicCollected(int relicIndex)
  {
    // Checks saved ownership, not pickups from this run.
    return this.relics[relicIndex];
  }
  public void SumUpRelics()
  {
    for (int i = 0; i < this.relics.Length; i++)
    {
      // A relic can only become owned here; ownership is never cleared.
      this.relics[i] = this.relics[i] || this.relicsCollected[i];
    }
    this.SaveRelics();
  }
  public void SaveRelics()
  {
    string[] relicStrings = this.relics.Select(val => FromBool(val)).ToArray();
    JsonWrapper jwrapper = new JsonWrapper(relicStrings);
    string json = JsonUtility.ToJson(jwrapper);
    // Stored as YES or NO strings inside a JSON wrapper under one PlayerPrefs key.
    PlayerPrefs.SetString("RELICS_TEST", json);
  }
  protected override void Awake()
  {
    base.Awake();
    this.LoadRelics();
    this.ResetRelics();
  }
  int[] GetRelicsToCollect(int num)
  {
    return relics.Select((val, index) => index).Where(index => !this.relics[index] && !this.relicsCollected[index]).Take(num).ToArray();
  }
  void ResetRelics()
  {
    // Sized from relics after loading, so both arrays have the saved length.
    this.relicsCollected = new bool[this.relics.Length];
    this.relicContainer.PutBackChildren();
  }
  void LoadRelics()
  {
    string storage = PlayerPrefs.GetString("RELICS_TEST", string.Empty);
    if (storage.Length == 0)
      return;
    JsonWrapper wrapper = JsonWrapper.FromJson(storage);
    // A saved list replaces the serialized array, including its length.
    this.relics = wrapper.values.Select(val => FromString(val)).ToArray();
  }
  bool FromString(string s)
  {
    // Any value other than YES reads as false.
    if (s == "YES")
      return true;
    return false;
  }
  string FromBool(bool b)
  {
    if (b)
      return "YES";
    return "NO";
  }
}
