/*
 * Shows the current hero's head sprite. A standalone instance refreshes itself on enable; other
 * instances wait for UpdateFace calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroFace : MonoBehaviour {
    public Image heroFace;
    public bool standalone;
    public void UpdateFace()
    {
        heroFace.sprite = Heroes.Instance.current.GetCurerntHead();
    }
    private void OnEnable()
    {
        if (standalone)
            UpdateFace();
    }
}
