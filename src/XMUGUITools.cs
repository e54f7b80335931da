/*
 * Gives static helpers for Unity UI: loading sprite atlases from Resources, getting or adding an
 * XMEventTrigger, clearing pointer focus, and converting between dp, screen pixels and canvas
 * units. The scroll helpers turn a child RectTransform into a ScrollRect normalizedPosition
 * through CalculateCenterOnItem, which measures both the item and the child named "Viewport" in
 * the ScrollRect's local space. The animated variants tween normalizedPosition with DOTween,
 * tagging each tween with the ScrollRect's transform as its id and killing any tween with that id
 * first, so a new move replaces a running one. Unit conversions read Screen.dpi or the scaleFactor
 * of the Canvas on a GameObject named "UI_Root" and hand back the input unchanged when either is
 * unavailable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.U2D;

/// <summary>
/// 开发UI需要的工具
/// </summary>
public class XMUGUITools
{

    /// <summary>
    /// Folder prefix, relative to a Resources folder, that GetSpriteAtlas joins with the atlas
    /// name.
    /// </summary>
    private static string sSpriteAtlasPath = "UI/UIAtlas/";
    /// <summary>
    /// 通过Resources找SpriteAtlas
    /// </summary>
    /// <param name="name">Sprite Atlas的文件名</param>
    /// <returns></returns>
    public static SpriteAtlas GetSpriteAtlas(string name)
    {
        return Resources.Load<SpriteAtlas>(sSpriteAtlasPath + name);
    }

    /// <summary>
    /// Reuses an existing XMEventTrigger when the object has one, so repeated calls share one
    /// component instead of stacking new ones.
    /// </summary>
    public static XMEventTrigger GetEventTrigger(GameObject Object)
    {
        XMEventTrigger TEvent = Object.GetComponent<XMEventTrigger>();
        if (TEvent == null)
        {
            TEvent = Object.AddComponent<XMEventTrigger>();
        }
        return TEvent;
    }

    /// <summary>
    /// 去除button按钮事件在移动手机端安卓机上无法结束的问题
    /// </summary>
    /// <param name="eventData"></param>
    public static void RemoveEventFocus(PointerEventData eventData) {
        if (eventData != null) {
            eventData.pointerDrag = null;
            eventData.pointerPress = null;
        }
    }

    /// <summary>
    /// 获取一个RectTransform的世界坐标锚点
    /// </summary>
    /// <returns></returns>
    public static Vector3 GetWidgetWorldPoint(RectTransform target)
    {
        // localPosition is where the pivot sits in parent space; shifting it by (0.5 - pivot) *
        // size moves it to the rect's centre. Example: pivot (0, 1) and size (200, 100) give an
        // offset of (100, -50). Needs a non-null parent.
        Vector3 localPixel = new Vector3((0.5f - target.pivot.x) * target.rect.size.x, (0.5f - target.pivot.y) * target.rect.size.y, 0f);
        Vector3 localPos = target.localPosition + localPixel;
        return target.parent.TransformPoint(localPos);
    }

    /// <summary>
    /// 获取一个世界坐标在RectTransform的局部坐标
    /// </summary>
    /// <returns></returns>
    public static Vector3 GetWorldPointInWidget(RectTransform target, Vector3 worldPoint)
    {
        return target.InverseTransformPoint(worldPoint);
    }

    /// <summary>
    /// The target position is computed once, before the tween starts, from the current layout and
    /// scroll position.
    /// </summary>
    public static void ScrollRectMoveItemToCenter(ScrollRect scrollRect, RectTransform target, float duration)
    {
        Vector2 normalizedPosition = CalculateCenterOnItem(scrollRect, target);
        DOTween.Kill(scrollRect.transform, false);
        DOTween.To(() => scrollRect.normalizedPosition,
                x => scrollRect.normalizedPosition = x,
                normalizedPosition,
                duration).SetId(scrollRect.transform);
    }

    public static void ScrollRectMoveItemToCenter(ScrollRect scrollRect, RectTransform target, float duration, float delay)
    {
        Vector2 normalizedPosition = CalculateCenterOnItem(scrollRect, target);
        DOTween.Kill(scrollRect.transform, false);
        DOTween.To(() => scrollRect.normalizedPosition,
                x => scrollRect.normalizedPosition = x,
                normalizedPosition,
                duration).SetDelay(delay).SetId(scrollRect.transform);
    }

    /// <summary>
    /// Both positions are computed against the same current layout before the snap to the start,
    /// then the tween runs from the start to the end.
    /// </summary>
    public static void ScrollRectMoveItemToCenter(ScrollRect scrollRect, RectTransform fromRectTransform, RectTransform toRectTransform, float duration)
    {
        Vector2 fromPosition = CalculateCenterOnItem(scrollRect, fromRectTransform);
        Vector2 toPosition = CalculateCenterOnItem(scrollRect, toRectTransform);
        scrollRect.normalizedPosition = fromPosition;
        DOTween.Kill(scrollRect.transform, false);
        DOTween.To(() => scrollRect.normalizedPosition,
        x => scrollRect.normalizedPosition = x,
        toPosition,
        duration).SetId(scrollRect.transform);
    }

    public static void ScrollRectMoveItemToCenter(ScrollRect scrollRect, RectTransform fromRectTransform, RectTransform toRectTransform, float duration, float delay)
    {
        Vector2 fromPosition = CalculateCenterOnItem(scrollRect, fromRectTransform);
        Vector2 toPosition = CalculateCenterOnItem(scrollRect, toRectTransform);
        scrollRect.normalizedPosition = fromPosition;
        DOTween.Kill(scrollRect.transform, false);
        DOTween.To(() => scrollRect.normalizedPosition,
        x => scrollRect.normalizedPosition = x,
        toPosition,
        duration).SetDelay(delay).SetId(scrollRect.transform);
    }

    public static void ScrollRectMoveItemToCenter(ScrollRect scrollRect, int targetIndex, float duration)
    {
        // Content is found by child name and the item by its sibling index; an index outside
        // Content's child count makes GetChild fail.
        RectTransform content = GameUtils.FindComponentInChildren<RectTransform>(scrollRect.gameObject, "Content");
        RectTransform target = content.GetChild(targetIndex).GetComponent<RectTransform>();
        ScrollRectMoveItemToCenter(scrollRect, target, duration);
    }

    public static void ScrollRectMoveItemToCenter(ScrollRect scrollRect, int targetIndex, float duration, float delay)
    {
        RectTransform content = GameUtils.FindComponentInChildren<RectTransform>(scrollRect.gameObject, "Content");
        RectTransform target = content.GetChild(targetIndex).GetComponent<RectTransform>();
        ScrollRectMoveItemToCenter(scrollRect, target, duration, delay);
    }

    public static void ScrollRectMoveItemToCenter(ScrollRect scrollRect, int fromIndex, int toIndex, float duration)
    {
        RectTransform content = GameUtils.FindComponentInChildren<RectTransform>(scrollRect.gameObject, "Content");
        RectTransform fromRectTransform = content.GetChild(fromIndex).GetComponent<RectTransform>();
        RectTransform toRectTransform = content.GetChild(toIndex).GetComponent<RectTransform>();
        ScrollRectMoveItemToCenter(scrollRect, fromRectTransform, toRectTransform, duration);
    }

    public static void ScrollRectMoveItemToCenter(ScrollRect scrollRect, int fromIndex, int toIndex, float duration, float delay)
    {
        RectTransform content = GameUtils.FindComponentInChildren<RectTransform>(scrollRect.gameObject, "Content");
        RectTransform fromRectTransform = content.GetChild(fromIndex).GetComponent<RectTransform>();
        RectTransform toRectTransform = content.GetChild(toIndex).GetComponent<RectTransform>();
        ScrollRectMoveItemToCenter(scrollRect, fromRectTransform, toRectTransform, duration, delay);
    }

    /// <summary>
    /// Jumps at once without tweening; a DOTween move still running under this ScrollRect's id is
    /// not killed and keeps writing normalizedPosition.
    /// </summary>
    public static void ScrollRectCenterOnItem(ScrollRect scrollRect, RectTransform target)
    {
        Vector2 normalizedPosition = CalculateCenterOnItem(scrollRect, target);
        scrollRect.normalizedPosition = normalizedPosition;
    }

    public static Vector2 CalculateCenterOnItem(ScrollRect scrollRect, RectTransform target)
    {
        // Viewport and Content are looked up by child name, so the ScrollRect must use those
        // names.
        RectTransform view = GameUtils.FindComponentInChildren<RectTransform>(scrollRect.gameObject, "Viewport");
        RectTransform content = GameUtils.FindComponentInChildren<RectTransform>(scrollRect.gameObject, "Content");
        RectTransform scrollRT = scrollRect.GetComponent<RectTransform>();
        Vector3 itemPos = GetWorldPointInWidget(scrollRT, GetWidgetWorldPoint(target));
        Debug.Log("Item Anchor Pos In Scroll: " + itemPos);
        Vector3 viewPos = GetWorldPointInWidget(scrollRT, GetWidgetWorldPoint(view));
        Debug.Log("Target Anchor Pos In Scroll: " + viewPos);
        // Distance, in the ScrollRect's local units, that the item centre must move to reach the
        // viewport centre.
        Vector3 moveVec = viewPos - itemPos;
        moveVec.z = 0;
        // Divides by the scrollable range (content size minus viewport size) to get a normalized
        // offset. Example: content width 1000 and viewport 400 give a range of 600; an item 150
        // units right of centre gives moveVec.x -150, so -0.25.
        Vector2 normalizedPosition = new Vector2(moveVec.x / (content.rect.width - view.rect.width), moveVec.y / (content.rect.height - view.rect.height));
        // Subtracting from the current position makes the result absolute: with x at 0.5 the
        // example above gives 0.75, which scrolls right; both axes are then clamped to 0..1
        // because the item may be too close to an edge to centre.
        normalizedPosition = scrollRect.normalizedPosition - normalizedPosition;
        normalizedPosition.x = Mathf.Clamp01(normalizedPosition.x);
        normalizedPosition.y = Mathf.Clamp01(normalizedPosition.y);
        return normalizedPosition;
    }

    /// <summary>
    /// The target is a normalized position used as given, with no clamping.
    /// </summary>
    public static void ScrollRectMove(ScrollRect scrollRect, Vector2 toNPosition, float duration)
    {
        DOTween.Kill(scrollRect.transform, false);
        DOTween.To(() => scrollRect.normalizedPosition,
                x => scrollRect.normalizedPosition = x,
                toNPosition,
                duration).SetId(scrollRect.transform);
    }

    public static void ScrollRectMove(ScrollRect scrollRect, Vector2 toNPosition, float duration, float delay)
    {
        DOTween.Kill(scrollRect.transform, false);
        DOTween.To(() => scrollRect.normalizedPosition,
                x => scrollRect.normalizedPosition = x,
                toNPosition,
                duration).SetDelay(delay).SetId(scrollRect.transform);
    }

    /// <summary>
    /// Snaps to the start position first so the tween getter reads it as the starting value.
    /// </summary>
    public static void ScrollRectMove(ScrollRect scrollRect, Vector2 fromNPosition, Vector2 toNPosition, float duration)
    {
        scrollRect.normalizedPosition = fromNPosition;
        ScrollRectMove(scrollRect, toNPosition, duration);
    }

    public static void ScrollRectMove(ScrollRect scrollRect, Vector2 fromNPosition, Vector2 toNPosition, float duration, float delay)
    {
        scrollRect.normalizedPosition = fromNPosition;
        ScrollRectMove(scrollRect, toNPosition, duration, delay);
    }


    /// <summary>
    /// dp转像素
    /// </summary>
    /// <param name="dp"></param>
    /// <returns></returns>
    public static float Dp2Pixel(float dp)
    {
        // Screen.dpi is 0 when the device density is unknown, so the value is returned unchanged;
        // otherwise 160 dpi is one pixel per dp, e.g. 10 dp at 320 dpi is 20 pixels.
        if (Screen.dpi == 0)
        {
            return dp;
        }
        return dp * (Screen.dpi / 160);
    }

    public static Vector2 Dp2Pixel(Vector2 dp)
    {
        if (Screen.dpi == 0) return dp;
        return dp * (Screen.dpi / 160);
    }

    public static Vector3 Dp2Pixel(Vector3 dp)
    {
        if (Screen.dpi == 0) return dp;
        return dp * (Screen.dpi / 160);
    }

    /// <summary>
    /// 像素转dp
    /// </summary>
    /// <param name="pixel">原像素</param>
    /// <returns></returns>
    public static float Pixel2Dp(float pixel)
    {
        if (Screen.dpi == 0)
        {
            return pixel;
        }
        // Inverse of Dp2Pixel: 20 pixels at 320 dpi gives 10 dp.
        return pixel * (160 / Screen.dpi);
    }

    public static Vector2 Pixel2Dp(Vector2 pixel)
    {
        if (Screen.dpi == 0)
        {
            return pixel;
        }
        return pixel * (160 / Screen.dpi);
    }

    public static Vector3 Pixel2Dp(Vector3 pixel)
    {
        if (Screen.dpi == 0)
        {
            return pixel;
        }
        return pixel * (160 / Screen.dpi);
    }

    //pixel转ui长度
    public static float PixelToUI(float pixel)
    {
        // The root canvas is found by name on every call, and GameObject.Find only returns active
        // objects.
        GameObject uiRootObj = GameObject.Find("UI_Root");

        Canvas uiRootCanvas = null;
        if (uiRootObj != null)
        {
            uiRootCanvas = uiRootObj.GetComponent<Canvas>();
        }

        if (uiRootCanvas == null)
        {
            Debug.Log("PixelToUI: not found UIRoot.");
            return pixel;
        }
        // Divides screen pixels by the canvas scale, e.g. 100 pixels with scaleFactor 2 is 50
        // canvas units.
        return pixel / uiRootCanvas.scaleFactor;
    }

    public static Vector2 PixelToUI(Vector2 pixel)
    {
        GameObject uiRootObj = GameObject.Find("UI_Root");

        Canvas uiRootCanvas = null;
        if (uiRootObj != null)
        {
            uiRootCanvas = uiRootObj.GetComponent<Canvas>();
        }

        if (uiRootCanvas == null)
        {
            Debug.Log("PixelToUI: not found UIRoot.");
            return pixel;
        }
        return pixel / uiRootCanvas.scaleFactor;
    }

    public static Vector3 PixelToUI(Vector3 pixel)
    {
        GameObject uiRootObj = GameObject.Find("UI_Root");

        Canvas uiRootCanvas = null;
        if (uiRootObj != null)
        {
            uiRootCanvas = uiRootObj.GetComponent<Canvas>();
        }

        if (uiRootCanvas == null)
        {
            Debug.Log("PixelToUI: not found UIRoot.");
            return pixel;
        }
        return pixel / uiRootCanvas.scaleFactor;
    }

    //ui长度转pixel
    public static float UIToPixel(float n)
    {
        GameObject uiRootObj = GameObject.Find("UI_Root");

        Canvas uiRootCanvas = null;
        if (uiRootObj != null)
        {
            uiRootCanvas = uiRootObj.GetComponent<Canvas>();
        }

        if (uiRootCanvas == null)
        {
            Debug.Log("UIToPixel: not found UIRoot.");
            return n;
        }
        // Inverse of PixelToUI: 50 canvas units with scaleFactor 2 is 100 pixels.
        return n * uiRootCanvas.scaleFactor;
    }

    public static Vector2 UIToPixel(Vector2 n)
    {
        GameObject uiRootObj = GameObject.Find("UI_Root");

        Canvas uiRootCanvas = null;
        if (uiRootObj != null)
        {
            uiRootCanvas = uiRootObj.GetComponent<Canvas>();
        }

        if (uiRootCanvas == null)
        {
            Debug.Log("UIToPixel: not found UIRoot.");
            return n;
        }
        return n * uiRootCanvas.scaleFactor;
    }
}
