/*
 * Plays a countdown of 3, 2, 1 and then 0 over the last 2.1 seconds of a nine-second window
 * starting at the lobby's startCountTime. Awake sets the seconds left and the first digit due, and
 * Start hides the panel when no start time is set. Update counts down and calls ShowAndPlayAnim at
 * each 0.7-second step, which pops the two images and then hides them.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using MainLogic;

public class PanelCountDown : MonoBehaviour {
    MLLobby m_lobby;
    float restTime;
    float initialRestTime;
    Image fireImg;
    Image numberImg;
    int nextDigit = 3;
    int time;
    bool isOver;

    void Awake() {
        m_lobby = MLFramework.Lobby;
        if (m_lobby.m_lobbyData.startCountTime != null) {
            // Seconds left of the nine-second window. Example: 4.5 seconds after startCountTime
            // gives 4.5, so Floor(4.5/0.7) = 6 and nextDigit stays 3.
            restTime = 9 - (float)(DateTime.Now - (DateTime)m_lobby.m_lobbyData.startCountTime).TotalSeconds;
            initialRestTime = restTime;
        }
        // When more than nine seconds have passed, restTime is negative, so nextDigit is negative
        // too. Update then only reaches the else branch, where a negative initialRestTime keeps
        // the 0 from showing.
        time = (int)Math.Floor(restTime / 0.7);
        if (time > 3)
        {
            nextDigit = 3;
        }
        else
        {
            // Example: 1.0 second left gives Floor(1.0/0.7) = 1, so only 1 and then 0 are shown.
            nextDigit = time;
        }
    }

    void Start() {
        Init();
        if (m_lobby.m_lobbyData.startCountTime == null) {
            // Without a start time, restTime stays 0, and hiding the object here stops Update from
            // running.
            gameObject.SetActive(false);
        }
    }

    void Update() {
        if (restTime >= 0) {

            restTime -= Time.deltaTime;
            // When the time left drops below nextDigit*0.7 (2.1, 1.4, 0.7), the next digit shows.
            // Decrementing nextDigit lets each threshold fire only once.
            if (restTime < nextDigit * 0.7) {
                ShowAndPlayAnim(nextDigit);
                nextDigit--;
            }
        } else if (!isOver && initialRestTime >= 0f) {
            isOver = true;
            ShowAndPlayAnim(0);
        }
    }

    void Init() {
        fireImg = transform.Find("fireImg").GetComponent<Image>();
        numberImg = transform.Find("numberImg").GetComponent<Image>();
        fireImg.gameObject.SetActive(false);
        numberImg.gameObject.SetActive(false);
    }

    void ShowAndPlayAnim(int time) {
        fireImg.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        numberImg.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        numberImg.sprite = Resources.Load<Sprite>(string.Format("BattleRes/UI/{0}", time));
        numberImg.SetNativeSize();
        fireImg.gameObject.SetActive(true);
        numberImg.gameObject.SetActive(true);
        fireImg.transform.DOScale(Vector3.one, 0.08f);
        Sequence seq = DOTween.Sequence();
        Tween shrink = numberImg.transform.DOScale(Vector3.one, 0.08f);
        Tween pop = numberImg.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.05f);
        Tween settle = numberImg.transform.DOScale(Vector3.one, 0.05f);
        seq.Append(shrink);
        seq.Append(pop);
        seq.Append(settle);
        // The three scale steps take 0.18 seconds, so with this pause both images hide at 0.38
        // seconds, before the next digit is due 0.7 seconds later.
        seq.AppendInterval(0.2f);
        seq.AppendCallback(() => {
            fireImg.gameObject.SetActive(false);
            numberImg.gameObject.SetActive(false);
        });
    }
}
