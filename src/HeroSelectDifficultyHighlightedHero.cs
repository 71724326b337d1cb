/*
 * Shows the highlighted hero's difficulty as a star graphic over a background, greyed out when the
 * hero is locked. Each hero change runs a flip: x keeps its scale while y collapses to 0 in 0.125
 * s, the graphics swap at that moment, then y grows back over another 0.125 s. A null hero only
 * collapses it.
 */
using System.Collections.Generic;
using DG.Tweening;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;

public class HeroSelectDifficultyHighlightedHero : HighlightedHero
{
    public SVGImage starzDisplay;
    public SVGImage starzBackground;
    public SVGAsset background;
    public SVGAsset backgroundDisabled;
    public List<SVGAsset> starzStack;
    public List<SVGAsset> starzStackDisabled;
    public Color disabledFontColor;
    public Color enabledFontColor;
    public Text text;

    Sequence flipSequence;

    public float scale;

    // Use this for initialization
    void Awake()
    {
        // Caches the x scale set in the scene so the flip returns to it rather than to 1.
        scale = transform.localScale.x;
    }


    protected override void UpdateWithHero(HeroData data)
    {
        if (data == null)
        {
            KillSeq();

            transform.DOScale(Vector3.zero + Vector3.right * scale, .125f);
            return;
        }

        Sequence(data);
    }

    void KillSeq()
    {
        transform.DOKill();
        if (flipSequence != null)
        {
            flipSequence.Kill();
            flipSequence = null;
        }
    }

    void Sequence(HeroData withData)
    {
        KillSeq();
        flipSequence = DOTween.Sequence();
        flipSequence.Append(transform.DOScale(Vector3.zero + Vector3.right * scale, .125f));
        flipSequence.InsertCallback(.125f, () => UpdateGraphics(withData));
        flipSequence.Append(transform.DOScale(Vector3.one * scale, .125f));
    }


    void UpdateGraphics(HeroData data)
    {
        // The difficulty enum value indexes both star lists directly, so each list needs an entry
        // for every difficulty value; for example, difficulty 2 reads element 2.
        var cnt = (int) data.difficulty;
        var locked = data.IsLocked();

        starzBackground.vectorGraphics = locked ? backgroundDisabled : background;
        starzDisplay.vectorGraphics = locked ? starzStackDisabled[cnt] : starzStack[cnt];
        text.color = locked ? disabledFontColor : enabledFontColor;
    }
    

    
}
