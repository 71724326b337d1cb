/*
 * Places, stretches and tints a sprite to cover a rectangle given by centre, scale and colour.
 */
using UnityEngine;

public class GroundFiller : MonoBehaviour
{
    public SpriteRenderer view;

    public void Set(Vector3 location, Vector3 size, Color color)
    {
        transform.position = location;
        transform.localScale = size;
        view.color = color;
    }
}
