/*
 * Drives the hero-select action button for whichever hero the base class reports as highlighted:
 * it hides the button, shows a like or pay unlock graphic with a price, or shows the play graphic.
 * UpdateWithHero picks the mode and art through SetMode, which flattens the image so the art can
 * swap while it is edge-on. Execute then acts on the stored mode and hero. Pay unlocks go through
 * Purchasing with ReloadScreen as callback, while like unlocks open a page and unlock the stored
 * hero one second later.
 */
using DG.Tweening;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;


public class HeroSelectButtonHighlightedHero : HighlightedHero
{
  
    public SVGImage image;
    public SVGAsset buttonSelect;
    public SVGAsset buttonPlay;
    public SVGAsset buttonInactive;
    public SVGAsset buttonLike;
    public SVGAsset buttonPay;
    public Text buttonText;

    public Command startGameCommand;

    HeroData toUnlock;

    SelectButtonModes currentMode;
    HeroData heroData;

    enum SelectButtonModes
    {
        UNLOCK,SELECT,PLAY
    }

    protected override void UpdateWithHero(HeroData data)
    {
        if (data == null)
        {
            HideButton();
            buttonText.enabled = false;
            return;
        }

        heroData = data;

        if (heroData.IsLocked())
        {
            // A locked hero with no like unlock, while the purchasing module has not started, has
            // no way to be unlocked here, so the button is hidden instead of showing a price.
            if (!data.LikeUnlocks() && !Purchasing.Instance.startedModule)
            {
                HideButton();
                buttonText.enabled = false;
                return;
            }

            SetMode(SelectButtonModes.UNLOCK, data.LikeUnlocks() ? buttonLike : buttonPay);
            var text = Purchasing.Instance.GetProductPrice(HeroToPurchasableProduct.Instance.GetProduct(heroData));

            if (data.LikeUnlocks())
            {
                buttonText.enabled = false;
            }
            else
            {
                buttonText.enabled = true;
                buttonText.text = text;
            }


            return;
        }

        buttonText.enabled = false;

        SetMode(SelectButtonModes.PLAY, buttonPlay);
    }


    void SetMode(SelectButtonModes mode, SVGAsset svg, bool hide = false)
    {
        currentMode = mode;
        image.transform.DOKill();

        // When the vertical scale read here is below half, the new art is set at once and the
        // image grows back. Otherwise the image squashes to y 0 and yoyos back, and the art swaps
        // at the end of the first half, when it is invisible.
        if (transform.localScale.y < 0.5f)
        {
            image.vectorGraphics = svg;
            image.transform.DOScale(Vector3.one, .125f);
        }
        else
        {
            image.transform.localScale = Vector3.one;
            image.transform.DOScale(Vector3.zero + Vector3.right, .125f).SetLoops(2, LoopType.Yoyo).OnStepComplete(() =>
            {
                image.vectorGraphics = svg;
            });
        }


    }

    public void Execute()
    {
        switch (currentMode)
        {
            case SelectButtonModes.UNLOCK:
                if (heroData.LikeUnlocks())
                {
                    LikeUnlock();
                }
                else
                {
                    PayUnlock();
                }
                break;
            case SelectButtonModes.PLAY:
                Heroes.Instance.current = heroData;

                startGameCommand.Execute();
                break;
            case SelectButtonModes.SELECT:
                Heroes.Instance.current = heroData;
                UpdateWithHero(heroData);


                break;
        }
    }

    void HideButton()
    {
        image.transform.DOKill();

        image.transform.DOScale(Vector3.right, .125f);

    }

    void PayUnlock()
    {
        HeroSelect.Instance.SetHighlighted(heroData, true);
        // ReloadScreen is passed to the purchase call as its callback, so the hero-select view can
        // be rebuilt from there.
        Purchasing.Instance.StartPurchaseCharacter(Heroes.Instance.GetHeroIndex(heroData), ReloadScreen);
    }

    void LikeUnlock()
    {
        toUnlock = heroData;
        ShowFacebook.Instance.ShowFacebookPage();

        // toUnlock keeps the hero for the delayed Unlock call, so a highlight change during the
        // one-second wait does not change which hero gets unlocked.
        Invoke("Unlock", 1.0f);
    }


    void Unlock()
    {
        toUnlock.Unlock();
        HeroSelect.Instance.SetHighlighted(toUnlock, false);
        ReloadScreen();
    }

    void ReloadScreen()
    {
        DummyScreen.Instance.SetScreen(ViewNames.HERO_SELECT);
    }
}
