/*
 * Checks a pooled decoration's placement once after each enable, on its first Update. The
 * decoration goes back to the pool if its collider touches the bad layer or touches nothing on the
 * good layer.
 */
using UnityEngine;

public class IngroundFiller : MonoBehaviour
{
    public string badLayer;
    public string goodLayer;
    public Collider2D col2d;

    int badMask;
    int goodMask;
    ContactFilter2D contacts;
    bool didCheck;

    void Awake()
    {
        // Layer names are turned into masks once, because Check only needs the bitmasks.
        badMask = LayerMask.GetMask(badLayer);
        goodMask = LayerMask.GetMask(goodLayer);
    }

    void OnEnable()
    {
        didCheck = false;
    }

    void Update()
    {
        if (!didCheck)
        {
            Check();
        }
    }

    void Check()
    {
        if (col2d.IsTouchingLayers(badMask) || !col2d.IsTouchingLayers(goodMask))
        {
            gameObject.PutBack();
        }

        didCheck = true;
    }
}
