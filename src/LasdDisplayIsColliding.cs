/*
 * Holds a collision flag that is cleared to false each time the object is enabled.
 */
using UnityEngine;

public class LasdDisplayIsColliding : MonoBehaviour
{

    public bool isColliding = false;

    void OnEnable()
    {
        isColliding = false;
    }

}
