/*
 * Fades a CanvasGroup named Content between transparent and opaque over 0.6 seconds with a DOTween
 * tween, then calls the supplied callback.
 */
using UnityEngine;
using DG.Tweening;

public class LoadingFadePanel : LoadingFade
{
    protected CanvasGroup mContent;

    public override void Init()
    {
        mContent = WJUtils.FindComponent<CanvasGroup>(gameObject, "Content");
        // Starts hidden, so the first FadeIn goes from 0 to 1.
        mContent.alpha = 0f;
    }


	public override void FadeIn(ED_Void callback)
	{
        float to = 1;
        float duration = 0.6f;

        // The getter reads the current alpha, so a fade started mid-tween continues from that
        // value instead of jumping back to 0.
        DOTween.To(() => mContent.alpha, (a) => mContent.alpha = a, to, duration).OnComplete(() => {
            if (callback != null)
            {
                callback();
            }
        });
    }

    public override void FadeOut(ED_Void callback)
	{
        float to = 0;
        float duration = 0.6f;

        DOTween.To(() => mContent.alpha, (a) => mContent.alpha = a, to, duration).OnComplete(() => {
            if (callback != null)
            {
                callback();
            }
        });
    }
}
