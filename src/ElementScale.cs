/*
 * Scales a UI element every frame by its horizontal distance from centerCompare, mapped through a
 * curve to a value between minScale and maxScale.
 */
using UnityEngine;

public class ElementScale : MonoBehaviour 
{
    RectTransform trans;
    public Transform centerCompare;
    public float minScale;
    public float maxScale;
    public float minDistance;
    public float maxDistance;

    public AnimationCurve changeCurve;

    public bool report;

    private void Awake()
    {
        trans = GetComponent<RectTransform>();
    }

    private void Update()
    {
        float distance = Mathf.Abs(transform.position.x - centerCompare.position.x);
        if (report)
            Debug.Log("element distance from middle " + distance);
        // Example: minDistance 100, maxDistance 300 and distance 200 give 0.5, which inverts to
        // 0.5. Nearer elements get values closer to 1 and so a larger scale.
        float normal = (distance - minDistance) / (maxDistance - minDistance);
        normal = 1.0f - Mathf.Clamp(normal, 0, 1);

        float evaluated = changeCurve.Evaluate(normal);

        // The curve output interpolates the scale, so 0 gives minScale and 1 gives maxScale.
        float scale = (maxScale - minScale) * evaluated + minScale;     
        trans.localScale = Vector3.one * scale;
    }
}
