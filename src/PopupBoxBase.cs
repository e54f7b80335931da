using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Base for a popup that has a child named "content" (a CanvasGroup) and a child named "mask" (an
/// Image). Show picks an enter animation by PopupMode and stores that mode, so that Hide plays the
/// matching exit animation.
/// </summary>
public class PopupBoxBase : MonoBehaviour
{
    /// <summary>
    /// Counts live popup instances of every subclass together. Awake raises it and OnDestroy lowers
    /// it.
    /// </summary>
    public static int PopupCount = 0;

    // 遮罩
    protected Image mMask;
    /// <summary>
    /// Alpha the black mask fades in to. A fade-out always goes to alpha 0.
    /// </summary>
    protected float mMaskAlpha = 0.6f;

    // 内容框
    protected CanvasGroup mContentCanvasGroup;

    // 是否显示着
    protected bool mIsShowed = false;

    /// <summary>
    /// Each value maps to one Show_/Hide_ method pair through the switch statements in Show and
    /// Hide.
    /// </summary>
    public enum PopupMode
    {
        ScaleOutback,
        ScaleOutbackWithAlpha,
        RotateMoveWithAlpha,
        Animator,
    }

    /// <summary>
    /// Show writes this and Hide reads it, so Hide reverses the mode of the last Show. If Show
    /// never ran, Hide uses ScaleOutback.
    /// </summary>
    protected PopupMode mPopupMode = PopupMode.ScaleOutback;

    /// <summary>
    /// 弹出层动效传参用的委托，虽然lua里可以直接传递回调函数，但是从lua传过来的时c#的方法，会有差异，为了简单处理下
    /// </summary>
    protected delegate void EventPopupModeCallback(ED_Void callback);

    // 当前播放的Popup回调
    protected ED_Void mCurPopupCallback = null;

    void Awake()
    {
        PopupCount++;
        // Awake and Start are private Unity messages here, so subclasses override SuperAwake and
        // SuperStart instead.
        SuperAwake();
    }

    void Start()
    {
        SuperStart();
    }

    void OnDestroy()
    {
        PopupCount--;
    }

    protected virtual void SuperAwake()
    {
        var go = WJUtils.FindGameObjectByName(this.gameObject, "content");
        if (go == null)
        {
            Debug.LogError("Need a content in the gameobject!");
        }
        mContentCanvasGroup = go.GetComponent<CanvasGroup>();

        go = WJUtils.FindGameObjectByName(this.gameObject, "mask");
        mMask = go.GetComponent<Image>();
        if (mMask == null)
        {
            Debug.LogError("Need a mask in the gameobject!");
        }

        // The popup stays inactive until OnBeginShow activates it. Because of this, Unity calls
        // Start (and SuperStart) only on the first Show.
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 子类用的
    /// </summary>
    protected virtual void SuperStart()
    {
    }

    /// <summary>
    /// Runs when the enter animation completes. Raycasts on the content are turned on only here, so
    /// clicks made during the animation are ignored.
    /// </summary>
    protected virtual void OnShowedOver()
    {
        mIsShowed = true;
        mContentCanvasGroup.blocksRaycasts = true;
    }
    protected virtual void OnHidedOver()
    {
        // The object is deactivated before Hide runs the caller's onhide and before any
        // autoDestroy.
        gameObject.SetActive(false);
        mIsShowed = false;
    }
    protected virtual void OnBeginShow()
    {
        Common.PlaySoundEffect("Common:popup");
        // The object is activated before the animation starts, so the popup is visible while it
        // plays.
        gameObject.SetActive(true);
        mContentCanvasGroup.blocksRaycasts = false;
    }
    protected virtual void OnBeginHide()
    {
        Common.PlaySoundEffect("Common:close");
        // Input is blocked from the start of the exit. Only a later OnShowedOver turns it back on.
        mContentCanvasGroup.blocksRaycasts = false;
    }

    protected void FadeinMask(float duration)
    {
        // 遮罩淡入
        DOTween.Kill(mMask, false);
        // The previous mask fade is killed first, so two tweens can't drive the colour at once.
        // The fade then restarts from fully transparent black.
        mMask.color = new Color(0, 0, 0, 0);
        // SetId(mMask) is the id that DOTween.Kill(mMask) matches in both fade methods.
        DOTween.To(() => { return mMask.color; }, (a) => { mMask.color = a; }, new Color(0, 0, 0, mMaskAlpha), duration).SetEase(Ease.InOutSine).SetId(mMask);
    }
    protected void FadeoutMask(float duration)
    {
        // 遮罩淡出
        DOTween.Kill(mMask, false);
        // Fades from the current colour rather than a fixed one. A fade-out that interrupts a
        // fade-in therefore continues smoothly from the alpha reached so far.
        DOTween.To(() => { return mMask.color; }, (a) => { mMask.color = a; }, new Color(0, 0, 0, 0), duration).SetEase(Ease.Linear).SetId(mMask);
    }

    protected void Show_ScaleOutback(ED_Void callback)
    {
        mContentCanvasGroup.transform.localScale = Vector3.one * 0.3f;
        DOTween.Kill(mContentCanvasGroup.transform, false);
        // Scales the content from 0.3 to 1 over 0.6s with overshoot. The callback follows this
        // scale tween only, while the 1s mask fade is still running.
        mContentCanvasGroup.transform.DOScale(1.0f, 0.6f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });

        FadeinMask(1.0f);
    }

    protected void Hide_ScaleOutback(ED_Void callback)
    {
        DOTween.Kill(mContentCanvasGroup.transform, false);
        mContentCanvasGroup.transform.DOScale(0.3f, 0.6f).SetEase(Ease.InBack).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });

        // The mask is clear after 0.3s, well before the 0.6s shrink ends and the callback fires.
        FadeoutMask(0.3f);
    }

    // 带缩放和透明度的淡入
    protected void Show_ScaleOutbackWithAlpha(ED_Void callback)
    {
        if (mContentCanvasGroup == null)
        {
            Debug.LogError("Need ContentWidget!!!!");
        }
        mContentCanvasGroup.alpha = 0;
        mContentCanvasGroup.transform.localScale = Vector3.one * 0.85f;

        DOTween.Kill(mContentCanvasGroup.transform, false);
        // Scale (0.35s) and alpha (0.3s) run in parallel. The callback follows the longer scale
        // tween, so the content is fully opaque when it fires.
        mContentCanvasGroup.transform.DOScale(1.0f, 0.35f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });

        // Kill by the CanvasGroup matches SetId(mContentCanvasGroup) on the alpha tween, which
        // stops an unfinished alpha fade.
        DOTween.Kill(mContentCanvasGroup, false);
        DOTween.To(() => { return mContentCanvasGroup.alpha; }, (a) => { mContentCanvasGroup.alpha = a; }, 1.0f, 0.3f).SetEase(Ease.Linear).SetId(mContentCanvasGroup);
        FadeinMask(0.3f);
    }
    protected void Hide_ScaleOutbackWithAlpha(ED_Void callback)
    {
        if (mContentCanvasGroup == null)
        {
            Debug.LogError("Need ContentWidget!!!!");
        }
        DOTween.Kill(mContentCanvasGroup.transform, false);
        mContentCanvasGroup.transform.DOScale(0.85f, 0.35f).SetEase(Ease.InBack).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });

        DOTween.Kill(mContentCanvasGroup, false);
        DOTween.To(() => { return mContentCanvasGroup.alpha; }, (a) => { mContentCanvasGroup.alpha = a; }, 0.0f, 0.3f).SetEase(Ease.Linear).SetId(mContentCanvasGroup);
        FadeoutMask(0.3f);
    }


    // 淡入上移，带透明度
    protected void Show_RotateMoveWithAlpha(ED_Void callback)
    {
        if (mContentCanvasGroup == null)
        {
            Debug.LogError("Need ContentWidget!!!!");
        }
        mContentCanvasGroup.alpha = 0;
        mContentCanvasGroup.transform.localRotation = Quaternion.Euler(0, 0, -5);
        // Shifts the content 220 units below where it is now. The relative move on the next line
        // adds the 220 back, so it ends where it started.
        mContentCanvasGroup.transform.localPosition -= (Vector3.up * 220);

        DOTween.Kill(mContentCanvasGroup.transform, false);
        mContentCanvasGroup.transform.DOLocalMove(Vector3.up * 220, 0.6f, false).SetEase(Ease.InOutSine).SetRelative();
        // The rotation waits 0.3s and then runs for 0.3s. It therefore ends at 0.6s together with
        // the move, and its completion carries the callback.
        mContentCanvasGroup.transform.DOLocalRotate(Vector3.zero, 0.3f).SetEase(Ease.InOutSine).SetDelay(0.3f).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });

        DOTween.Kill(mContentCanvasGroup, false);
        DOTween.To(() => { return mContentCanvasGroup.alpha; }, (a) => { mContentCanvasGroup.alpha = a; }, 1.0f, 0.5f).SetEase(Ease.Linear).SetId(mContentCanvasGroup);
        FadeinMask(1.0f);
    }

    protected void Hide_RotateMoveWithAlpha(ED_Void callback)
    {
        if (mContentCanvasGroup == null)
        {
            Debug.LogError("Need ContentWidget!!!!");
        }

        DOTween.Kill(mContentCanvasGroup.transform, false);
        mContentCanvasGroup.transform.DOLocalMove(-Vector3.up * 220, 0.6f, false).SetEase(Ease.InOutSine).SetRelative().OnComplete(() =>
        {
            // After moving down 220, the content is put back 220 units higher. The next Show,
            // which subtracts 220 again, then starts from the original place.
            mContentCanvasGroup.transform.localPosition += (Vector3.up * 220);
        });
        mContentCanvasGroup.transform.DOLocalRotate(new Vector3(0, 0, -5), 0.3f).SetEase(Ease.InOutSine).SetDelay(0.3f).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });

        DOTween.Kill(mContentCanvasGroup, false);
        DOTween.To(() => { return mContentCanvasGroup.alpha; }, (a) => { mContentCanvasGroup.alpha = a; }, 0.0f, 0.5f).SetEase(Ease.Linear).SetId(mContentCanvasGroup);
        FadeoutMask(0.3f);
    }

    protected void Show_Animator(ED_Void callback)
    {
        if (mContentCanvasGroup == null)
        {
            Debug.LogError("Need ContentWidget!!!!");
        }
        
        Animator animator = gameObject.GetComponent<Animator>();

		// The Animator mode uses no tweens. The component is enabled if needed, and "Exit" is
		// reset so a leftover exit trigger cannot fire right after "Enter".
		if( animator.enabled == false )
			animator.enabled = true;
        animator.ResetTrigger("Exit");
        animator.SetTrigger("Enter");

        // The callback is stored rather than run. It waits for EnterAnimatorCallBack, so until
        // then neither OnShowedOver nor the caller's onshowed runs.
        mCurPopupCallback = callback;
    }

    protected void Hide_Animator(ED_Void callback)
    {
        if (mContentCanvasGroup == null)
        {
            Debug.LogError("Need ContentWidget!!!!");
        }
        Animator animator = gameObject.GetComponent<Animator>();
        animator.SetTrigger("Exit");
        // Overwrites any stored enter callback, so a Hide during the enter animation drops the
        // pending OnShowedOver.
        mCurPopupCallback = callback;
    }

    /// <summary>
    /// Runs the stored callback once and then clears it, so a repeated call does nothing.
    /// ExitAnimatorCallBack does the same.
    /// </summary>
    protected void EnterAnimatorCallBack()
    {
        if(mCurPopupCallback != null)
        {
            mCurPopupCallback();
        }
        mCurPopupCallback = null;
    }

    protected void ExitAnimatorCallBack()
    {
        if (mCurPopupCallback != null)
        {
            mCurPopupCallback();
        }
        mCurPopupCallback = null;
    }

    public void Show(float delay, ED_Void onshowed, PopupMode mode = PopupMode.ScaleOutback)
    {
        // An empty tween from 0 to 0 serves only as a timer. For example, with delay 0.5 the other
        // Show overload runs after half a second.
        DOTween.To(() => { return 0; }, (v) => { }, 0, delay).OnComplete(() =>
        {
            Show(onshowed, mode);
        });
    }

    public void Show(ED_Void onshowed, PopupMode mode = PopupMode.ScaleOutback)
    {
        EventPopupModeCallback popupModeCallback = null;

        // The mode is stored here so that Hide can later pick the matching exit.
        mPopupMode = mode;
        switch (mPopupMode)
        {
            case PopupMode.ScaleOutback:
                popupModeCallback = Show_ScaleOutback;
                break;
            case PopupMode.ScaleOutbackWithAlpha:
                popupModeCallback = Show_ScaleOutbackWithAlpha;
                break;
            case PopupMode.RotateMoveWithAlpha:
                popupModeCallback = Show_RotateMoveWithAlpha;
                break;
            case PopupMode.Animator:
                popupModeCallback = Show_Animator;
                break;
        }

        OnBeginShow();
        // On completion, OnShowedOver enables input first, and only then does the caller's
        // onshowed run.
        popupModeCallback(() =>
        {
            OnShowedOver();
            if(onshowed != null)
            {
                onshowed();
            }
        });
    }

    public void Hide(ED_Void onhide, bool autoDestroy = false)
    {
        PopupBoxBase.EventPopupModeCallback popupModeCallback = null;
        switch (mPopupMode)
        {
            case PopupMode.ScaleOutback:
                popupModeCallback = Hide_ScaleOutback;
                break;
            case PopupMode.ScaleOutbackWithAlpha:
                popupModeCallback = Hide_ScaleOutbackWithAlpha;
                break;
            case PopupMode.RotateMoveWithAlpha:
                popupModeCallback = Hide_RotateMoveWithAlpha;
                break;
            case PopupMode.Animator:
                popupModeCallback = Hide_Animator;
                break;
        }

        OnBeginHide();
        // On completion, OnHidedOver runs first, then onhide, then Destroy when autoDestroy is
        // set. Destroy later triggers OnDestroy, which decrements PopupCount.
        popupModeCallback(() =>
        {
            OnHidedOver();

            if (onhide != null)
            {
                onhide();
            }

            if (autoDestroy)
            {
                GameObject.Destroy(gameObject);
            }
        });
    }
}
