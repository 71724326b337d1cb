/*
 * On enable, writes the stored last distance into the text. It then drops the object onto the
 * first Ground or Influence Zone collider below it and raises it 5 units above the hit point.
 */
using UnityEngine;
using UnityEngine.UI;

public class LsatDisplayDisplay : MonoBehaviour
{
	public LasdDisplayIsColliding isCollidng;
	public TextMesh text;
	public string hitLayerName;

	int mask;

	bool stabilized;

	void Awake ()
	{
		mask = LayerMask.GetMask (new string[] { "Ground", "Influence Zone"});
	}

	void OnEnable ()
	{
		text.text = SlideboyPrefs.last.ToString ();

		RaycastHit2D hit = Physics2D.Raycast (transform.position, Vector2.down, int.MaxValue, mask);
		transform.position = new Vector3 (hit.point.x, hit.point.y, transform.position.z);

        if (hit.collider != null)
        {
            transform.position = new Vector3(hit.point.x, hit.point.y + 5f, transform.position.z);
        }
    }
}
