/*
 * Flag that turns true when a collider tagged Player enters the trigger. It resets only on enable.
 */
using UnityEngine;

public class PlatformLandedOn : MonoBehaviour
{
    public bool value;

    void OnEnable()
    {
        value = false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            value = true;
        }
    }
}
