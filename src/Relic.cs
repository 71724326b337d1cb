/*
 * A collectible relic. PlaceRelic casts a ray down from height 30 at a random x until it hits
 * ground, then places the relic there. OnEnable hides relics already saved as owned. A trigger
 * records the player's pickup once and starts the shrink animation.
 */
using UnityEngine;

public class Relic : MonoBehaviour {

  public int relicIndex;
  public bool collected;
  public RelicAnimation relicAnimation;
  bool layerFilterCreated;
  LayerMask layerFilter;


  public void PlaceRelic(FloatRange range, int idx)
  {
    // The layer mask is built on the first placement and reused after that.
    if (!this.layerFilterCreated)
    {
      this.layerFilterCreated = true;
      this.layerFilter = LayerMask.GetMask("Ground", "Influence Zone");
    }

    this.collected = false;
    this.relicIndex = idx;
    float posx = -1;
    float posy = -1;
    bool found = false;
    // There is no attempt limit: the loop keeps drawing x values until one gives a ground hit.
    while (!found)
    {
      posx = Pseudorandom.Instance.Range(range.min, range.max);

      Vector2 pos = new Vector2(posx, 30);
      RaycastHit2D result = Physics2D.Raycast(pos, Vector2.down, int.MaxValue, this.layerFilter);
      if (result.collider != null)
      {
        // A hit on an influence zone is rejected and another x is drawn.
        if (result.collider.gameObject.layer != LayerMask.NameToLayer("Influence Zone"))
        {
          // The relic sits 2 units above the hit, so ground at y=4 places it at y=6.
          posy = result.point.y + 2f;
          found = true;
        }
      }
    }
    transform.position = new Vector3(posx, posy, 0);
  }
  void OnEnable()
  {
    if (Relics.Instance.IsRelicCollected(this.relicIndex))
      this.gameObject.SetActive(false);
  }
  void OnTriggerEnter2D(Collider2D other)
  {
    // Stops a second pickup from counting while the collect animation still runs.
    if (this.collected)
      return;
    if (other.tag == "Player")
    {
      Relics.Instance.CollectedRelic(this.relicIndex);
      this.relicAnimation.CollectAnimation();
      this.collected = true;
    }
  }
}
