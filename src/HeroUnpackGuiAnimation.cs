/*
 * Plays the hero unpack sequence. Unpack checks UnpackHero.Instance.CanUnpack, takes a view-switch
 * token, performs the unpack and starts the box animation. After packTime the package art swaps
 * and the text and fragments appear, while the box shrinks to a quarter over packDuration. When
 * that ends, the token is returned and the view switches to hero select. OnEnable resets
 * everything to the pre-unpack state each time the view is shown.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class HeroUnpackGuiAnimation : MonoBehaviour
{
    public GameObject aura;
    public GameObject hero;
    public GameObject fragments;
    public Text cost;
    public SVGImporter.SVGImage svg;
    public TranslableSvg packageBefore;
    public TranslableSvg packageAfter;
    public CanvasGroup unlockedText;
    public float packTime;
    public float packDuration;

    public RectTransform buttons;

    Vector2 buttonsPosition;




    public void Unpack()
    {
        if (UnpackHero.Instance.CanUnpack() < 0) return;
        
        // This token is released only in SwitchScreen, packTime + packDuration seconds later, so
        // the increment and that decrement must stay paired.
        ViewSwitcher.Instance.viewSwitchTokens++;
   
        UnpackHero.Instance.Unpack();
        aura.SetActive(true);
        hero.SetActive(true);
        BoxAnimation();
        // Slides the buttons 150 units down over 0.2 s; OnEnable moves them back.
        buttons.DOAnchorPos(buttons.anchoredPosition + Vector2.down * 150, .2f);
    }

    void Awake()
    {
        buttonsPosition = buttons.anchoredPosition;
    }

    void OnEnable()
    {
        buttons.anchoredPosition = buttonsPosition;
        unlockedText.alpha = 0;     
        svg.vectorGraphics = packageBefore.Get();
        svg.transform.localScale = Vector3.one;

        aura.SetActive(false);
        hero.SetActive(false);
        fragments.SetActive(false);

        cost.text = UnpackHero.Instance.unpackCost.ToString();
    }

    void BoxAnimation()
    {
        svg.transform.DOScale(Vector3.one * .25f, packDuration).SetDelay(packTime);
        // These Invoke timings match the scale tween: the art swap fires as the delayed tween
        // starts, and the screen switch fires as it ends.
        Invoke("ChangePack", packTime);
        Invoke("SwitchScreen", packTime + packDuration);
    }

    void ChangePack()
    {
        svg.vectorGraphics = packageAfter.Get();
        unlockedText.DOFade(1, .25f * packDuration);
        fragments.SetActive(true);
    }

    void SwitchScreen()
    {
        ViewSwitcher.Instance.viewSwitchTokens--;
        ViewSwitcher.Instance.SwitchView(ViewNames.HERO_SELECT);
        
        aura.SetActive(false);
        hero.SetActive(false);
    }
}
