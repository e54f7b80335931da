using DG.Tweening;
using UnityEngine;

public class ActionUtils
{

    /// <summary>
    /// Kills running tweens without completing them, so the current scale becomes the base even if
    /// it is caught mid-tween. The sequence loops forever and has to be killed by the caller.
    /// </summary>
    public static Tween DOBreathEffect(GameObject go, float delay)
    {
        go.transform.DOKill();

        Vector3 oriScale = go.transform.localScale;


        Sequence seq = DOTween.Sequence();

        seq.AppendInterval(delay);

        // Alternates squashing x and then y to 95%, one second for each step.
        seq.Append(go.transform.DOScale(new Vector3(oriScale.x * 0.95f, oriScale.y * 1.0f, oriScale.z * 1.0f), 1f));
        seq.Append(go.transform.DOScale(new Vector3(oriScale.x * 1f, oriScale.y * 0.95f, oriScale.z * 1.0f), 1f));
        seq.SetLoops(-1);

        return seq;
    }

    public static Tween PlayQAni(GameObject go, TweenCallback callback = null)
    {
        // Completes running tweens first so the scale read is the resting one and repeated calls
        // do not drift.
        go.transform.DOKill(true);

        Vector3 oriScale = go.transform.localScale;

        Sequence seq = DOTween.Sequence();

        seq.Append(go.transform.DOScale(oriScale * 1.2f, 0.1f));
        seq.Append(go.transform.DOScale(oriScale * 1.0f, 0.1f));

        seq.Append(go.transform.DOScale(oriScale * 1.12f, 0.1f));
        seq.Append(go.transform.DOScale(oriScale * 1.0f, 0.1f));

        seq.Append(go.transform.DOScale(oriScale * 1.05f, 0.1f));
        seq.Append(go.transform.DOScale(oriScale * 1.0f, 0.1f));

        if (callback != null)
        {
            seq.AppendCallback(callback);
        }

        return seq;
    }

    /// <summary>
    /// Same bounce as above, but it always settles on defaultScale instead of the current scale.
    /// </summary>
    public static Tween PlayQAni(GameObject go, Vector3 defaultScale, TweenCallback callback = null)
    {
        go.transform.DOKill(true);

        Sequence seq = DOTween.Sequence();

        seq.Append(go.transform.DOScale(defaultScale * 1.2f, 0.1f));
        seq.Append(go.transform.DOScale(defaultScale * 1.0f, 0.1f));

        seq.Append(go.transform.DOScale(defaultScale * 1.12f, 0.1f));
        seq.Append(go.transform.DOScale(defaultScale * 1.0f, 0.1f));

        seq.Append(go.transform.DOScale(defaultScale * 1.05f, 0.1f));
        seq.Append(go.transform.DOScale(defaultScale * 1.0f, 0.1f));

        if (callback != null)
        {
            seq.AppendCallback(callback);
        }

        return seq;
    }
}
