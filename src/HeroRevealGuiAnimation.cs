using UnityEngine;
using Spine.Unity;

public class HeroRevealGuiAnimation : MonoBehaviour {
    public SkeletonGraphic graphic;

    public float revealMoment;
    [SpineAnimation]
    public string idle;
    [SpineAnimation]
    public string happy;
    bool started;

    /// <summary>
    /// The first enable runs before Start, which does the first Prepare.
    /// </summary>
    void OnEnable()
    {
        if (started)
            Prepare();
    }

    void Start()
    {
        if(!started)
        {
            started = true;
            Prepare();
        }
    }

    /// <summary>
    /// Starts idle, reloads the unpacked hero's skeleton if there is one, and hides the graphic
    /// until Reveal runs revealMoment seconds later.
    /// </summary>
    void Prepare()
    {
        // hotswap no getting called on deserialized skeletons cause they dont have SkeletonData Asset attached, so explicity re-set them, 
        if(UnpackHero.Instance.unpackedHero != null)
        {
            graphic.Clear();
            graphic.skeletonDataAsset = Heroes.Instance.GetSkeletonData(UnpackHero.Instance.unpackedHero);
            graphic.initialSkinName = UnpackHero.Instance.unpackedHero.GetCurrentSkin();
            graphic.Initialize(true);
        }

        // Set after Initialize, which replaces the skeleton and its state.
        graphic.Skeleton.FlipX = true;
        graphic.AnimationState.SetAnimation(0, idle ,true);

        graphic.enabled = false;
        // Called by name, so renaming Reveal breaks this without a compile error.
        Invoke("Reveal", revealMoment);
    }

    void Reveal()
    {
        graphic.AnimationState.SetAnimation(0, happy, false);
        graphic.enabled = true;
    }
}
