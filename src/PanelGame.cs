/*
 * Slides the two game buttons off and back on screen and links them to game events. Start caches
 * MLFramework.Game, wires the button clicks and subscribes to SHOW_GAMEBTNS and HIDE_GAMEBTNS,
 * which OnDestroy removes again. The player button slides both buttons 400 units left and then
 * dispatches SHOW_ROUNDDATA, and the tooltip button dispatches SHOW_SKILLINFO.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using MainLogic;

public class PanelGame : MonoBehaviour {
    Transform btnRoot;
    Button playerBtn;
    Button recordBtn;
    Button tipBtn;
    MLGame m_game;
    /// <summary>
    /// The player button's starting x, read in Init. Both buttons return to this x and hide at 400
    /// less.
    /// </summary>
    float defaultMoveX;
    RectTransform playerBtnRect;
    RectTransform recordBtnRect;

    /// <summary>
    /// Each flag blocks only a repeat of its own slide while it runs, not the other slides.
    /// </summary>
    bool isAction;
    bool isActionShow;
    bool isActionHide;

    public void ListenEvent(string eventName, Action<object> listener) {
        MLFramework.Game.ListenEvent(eventName, listener);
    }

    public void RemoveAllEvent() {
        MLFramework.Game.RemoveAllEvent();
    }

    void Start() {
        m_game = MLFramework.Game;
        Init();
        ListenEvent();
    }

    void Update() {

    }

    void Init() {
        btnRoot = transform.Find("btns");
        playerBtn = btnRoot.Find("btn_player").GetComponent<Button>();
        recordBtn = btnRoot.Find("btn_tooltip").GetComponent<Button>();
        playerBtn.onClick.AddListener(() => {
            HideBtnAnim();
        });
        // This is the same child as recordBtn, so that one button both slides and dispatches
        // SHOW_SKILLINFO.
        tipBtn = btnRoot.Find("btn_tooltip").GetComponent<Button>();
        tipBtn.onClick.AddListener(() => { m_game.DispatchEvent(EventName.SHOW_SKILLINFO, null); });
        playerBtnRect = playerBtn.transform.GetComponent<RectTransform>();
        recordBtnRect = recordBtn.transform.GetComponent<RectTransform>();
        defaultMoveX = playerBtnRect.anchoredPosition.x;
    }

    void HideBtnAnim() {
        if (isAction) {
            return;
        }
        isAction = true;
        playerBtnRect.DOAnchorPosX(defaultMoveX - 400, 0.2f);
        // Only this tween's OnComplete clears the flag and dispatches, so SHOW_ROUNDDATA fires
        // once per slide, 0.2 seconds after it starts.
        recordBtnRect.DOAnchorPosX(defaultMoveX - 400, 0.2f).OnComplete(() => {
            isAction = false;
            m_game.DispatchEvent(EventName.SHOW_ROUNDDATA, null);
        });
    }

    void ShowBtnAnim(object obj) {
        if (isActionShow) {
            return;
        }
        isActionShow = true;
        playerBtnRect.DOAnchorPosX(defaultMoveX, 0.2f);
        recordBtnRect.DOAnchorPosX(defaultMoveX, 0.2f).OnComplete(() => {
            isActionShow = false;
        });
    }

    void Hide(object obj) {
        if (isActionHide) {
            return;
        }
        isActionHide = true;
        playerBtnRect.DOAnchorPosX(defaultMoveX - 400, 0.2f);
        // Unlike HideBtnAnim, this slide dispatches nothing when it ends.
        recordBtnRect.DOAnchorPosX(defaultMoveX - 400, 0.2f).OnComplete(() => {
            isActionHide = false;
        });
    }

    void ListenEvent() {
        ListenEvent(EventName.SHOW_GAMEBTNS, ShowBtnAnim);
        ListenEvent(EventName.HIDE_GAMEBTNS, Hide);
    }

    void OnDestroy() {
        MLFramework.Game.RemoveEvent(EventName.SHOW_GAMEBTNS, ShowBtnAnim);
        MLFramework.Game.RemoveEvent(EventName.HIDE_GAMEBTNS, Hide);
    }
}
