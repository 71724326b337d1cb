/*
 * Swaps the head image for Heroes.Instance.RandomHead every updateRate seconds. The modulo keeps
 * the leftover time, so 0.35 s with a rate of 0.3 leaves 0.05.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomHeadAnimation : MonoBehaviour
{
    public Image headImage;

    public float updateRate;

    float timePassed;

    // Update is called once per frame
    void Update()
    {
        timePassed += Time.deltaTime;
        if (timePassed > updateRate)
        {
            timePassed %= updateRate;
            headImage.sprite = Heroes.Instance.RandomHead();
        }
    }
}
