/*
 * Drives the button that leads to unlocking a new hero. On each show it refreshes the profit
 * state, aura, text and the can't-unlock notice. A press opens the unpack view or, failing that,
 * the coin purchase view.
 */
using UnityEngine;

public class EnterUnlockingButton : MonoBehaviour {
    public AbstractProfitButton button;

    public GameObject cantUnlockText;

    public TranslableString allUnlockedTranslation;
    public TranslableString newHeroTranslation;

    /// <summary>
    /// Start does the first refresh. OnEnable refreshes only after that, so the first enable
    /// doesn't run before Start.
    /// </summary>
    bool started;
    private void OnEnable()
    {
        if (started)
            Refresh(true);
    }

    private void Start()
    {
        if (!started)
        {
            started = true;
            Refresh(true);
        }
    }

    void Refresh(bool force)
    {
        if(Heroes.Instance.HasAllHeroes())
        {
            button.SetProfitButton(false,force);
            button.SetText(allUnlockedTranslation.Get(), true);
            cantUnlockText.SetActive(false);
            return;
        }

        // A negative CanUnpack result means no hero can be unpacked right now.
        bool canUnpack = UnpackHero.Instance.CanUnpack() >= 0;
        button.SetProfitButton(canUnpack,force);
        // The aura shows only while unpacking is possible and the unpackedHero pref is not yet
        // set.
        button.SetAura(!SlideboyPrefs.unpackedHero && canUnpack);
        cantUnlockText.SetActive(!canUnpack);
        button.SetText(canUnpack?newHeroTranslation.Get():string.Empty, !canUnpack);
    }
	public void Press()
    {
        if (Heroes.Instance.HasAllHeroes())
            return;

        if(UnpackHero.Instance.CanUnpack() >= 0)
        {
            ViewSwitcher.Instance.SwitchView(ViewNames.HERO_UNPACK);
        }
        else
        {
            // With no unpackable hero, a press opens the coin view only if purchasing has started;
            // otherwise it does nothing.
            if(Purchasing.Instance.startedModule)
                ViewSwitcher.Instance.SwitchView(ViewNames.MORE_COINS);
        }
    }
}
