/*
 * Plays a Spine skeleton's in, idle and out clips on track 0 as a loading transition. FadeIn and
 * FadeOut store the callback and attach a Complete handler. When the in or out clip finishes, the
 * handler runs the callback and switches to the idle clip, which loops after the in clip and plays
 * once after the out clip.
 */
using UnityEngine;

// 动画默认有 In/Idle/Out 3个 Tag
public class LoadingAnimation : LoadingFade
{
    protected Spine.Unity.SkeletonGraphic mAnimation;
    /// <summary>
    /// Shared by both fades: each call overwrites it, and the completion handlers read whatever it
    /// holds when they run.
    /// </summary>
    protected ED_Void mCallback;

    public override void Init()
    {
        // Init must run before either fade, since both dereference mAnimation.
        mAnimation = WJUtils.FindComponent<Spine.Unity.SkeletonGraphic>(gameObject, "LoadingAnimation");
    }

    public override void FadeIn(ED_Void callback)
    {
        mCallback = callback;
        Spine.TrackEntry entry = mAnimation.AnimationState.SetAnimation(0, mAnimation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("aniIn"), false);
        entry.Complete += OnAniIn;
    }

    public override void FadeOut(ED_Void callback)
    {
        mCallback = callback;
        Spine.TrackEntry entry = mAnimation.AnimationState.SetAnimation(0, mAnimation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("aniOut"), false);
        entry.Complete += OnAniOut;
    }

    protected void OnAniIn(Spine.TrackEntry trackEntry)
    {
        if (mCallback != null)
            mCallback();
        mAnimation.AnimationState.SetAnimation(0, mAnimation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("aniIdle"), true);
    }

    protected void OnAniOut(Spine.TrackEntry trackEntry)
    {
        if (mCallback != null)
            mCallback();
        mAnimation.AnimationState.SetAnimation(0, mAnimation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("aniIdle"), false);
    }
}
