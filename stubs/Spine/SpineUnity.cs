// Stand-in for the Spine Unity runtime: skeleton components that hold their skeleton and advance its animation state.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    // Marks a string field as naming an animation of the skeleton.
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : Attribute { }

    public class SkeletonDataAsset : ScriptableObject
    {
        SkeletonData skeletonData;

        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (skeletonData == null)
                skeletonData = new SkeletonData();
            return skeletonData;
        }

        // Builds a skeleton and a fresh animation state from an asset (or empty data) and a skin name.
        internal static void Build(SkeletonDataAsset asset, string skinName, out Skeleton skeleton, out Spine.AnimationState state)
        {
            SkeletonData data = asset != null ? asset.GetSkeletonData(false) : new SkeletonData();
            skeleton = new Skeleton(data);
            if (!string.IsNullOrEmpty(skinName))
                skeleton.SetSkin(skinName);
            state = new Spine.AnimationState(data);
        }
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;
        public Skeleton skeleton;
        public Spine.AnimationState state;
        // Instantiate copies these fields, so a copy builds its own skeleton instead of sharing the original's.
        int builtBy;

        public virtual void Awake()
        {
            Initialize(false);
        }

        public void Initialize(bool overwrite)
        {
            if (state != null && !overwrite && builtBy == GetInstanceID())
                return;
            builtBy = GetInstanceID();
            SkeletonDataAsset.Build(skeletonDataAsset, initialSkinName, out skeleton, out state);
        }

        public virtual void Update()
        {
            if (state != null)
                state.Update(Time.deltaTime);
        }
    }

    public class SkeletonGraphic : Graphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;
        Skeleton skeleton;
        Spine.AnimationState state;
        int builtBy;

        public Skeleton Skeleton { get { return skeleton; } }
        public Spine.AnimationState AnimationState { get { return state; } }

        public virtual void Awake()
        {
            Initialize(false);
        }

        public void Clear()
        {
            skeleton = null;
            state = null;
        }

        public void Initialize(bool overwrite)
        {
            if (state != null && !overwrite && builtBy == GetInstanceID())
                return;
            builtBy = GetInstanceID();
            SkeletonDataAsset.Build(skeletonDataAsset, initialSkinName, out skeleton, out state);
        }

        public virtual void Update()
        {
            if (state != null)
                state.Update(Time.deltaTime);
        }
    }
}
