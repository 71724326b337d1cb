/*
 * Tracks the highlighted hero and shows a like or money icon for how it unlocks. Unlock either
 * unlocks the hero at once or opens the page and unlocks it one second later.
 */
using UnityEngine;
using UnityEngine.UI;
using SVGImporter;

public class UnlockHighlightedHero : HighlightedHero
{
    HeroData current;
    public SVGImage svg;
    public SVGAsset money;
    public SVGAsset like;

    HeroData buffered;

    public void Unlock()
    {
        if (current.LikeUnlocks())
        {
            // Buffered so that the delayed unlock targets this hero even if the highlight changes
            // during the wait.
            buffered = current;
            ShowFacebook.Instance.ShowFacebookPage();

            Invoke("UnlockBuffered", 1f);
        }
        else
        {
            current.Unlock();
        }

    }

    /// <summary>
    /// A null hero reaches this override when nothing is highlighted; the last hero stays.
    /// </summary>
    protected override void UpdateWithHero(HeroData data)
    {
        if (data == null)
            return;

        current = data;

        if (current.LikeUnlocks())
            svg.vectorGraphics = like;
        else
            svg.vectorGraphics = money;
    }

    void UnlockBuffered()
    {
        buffered.Unlock();
    }
}
