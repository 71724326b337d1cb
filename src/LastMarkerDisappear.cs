/*
 * Resets a marker and a line to visible on each enable. When the player's x comes within 0.1 of
 * this object's x, the marker rises 10 units and hides, while the line fades to transparent over
 * one second.
 */
using DG.Tweening;
using UnityEngine;

public class LastMarkerDisappear : MonoBehaviour
{
    public Transform marker;
    public SpriteRenderer line;

    bool triggered;

    private void OnEnable()
    {
        marker.gameObject.SetActive(true);
        // Kills running tweens first, so an unfinished disappearance from an earlier use cannot
        // overwrite the reset.
        line.DOKill();
        marker.DOKill();
        marker.localPosition = Vector3.zero;
        line.color = Color.white;
        triggered = false;
    }

    private void Update()
    {
        if (triggered)
            return;
        if (Mathf.Abs(PlayerControl.Instance.playerController.transform.position.x - transform.position.x) <= 0.1f)
        {
            triggered = true;
            DoTheAnimation();
        }
    }

    void DoTheAnimation()
    {
        marker.DOLocalMove(Vector3.zero + Vector3.up * 10, 1f).
            SetEase(Ease.InSine).OnComplete(() =>
            {
                marker.gameObject.SetActive(false);
            });
        line.DOColor(ColorExtensionTransparent.Transparent(Color.white, 0), 1f);
    }
}
