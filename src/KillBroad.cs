/*
 * Turns kill and round broadcasts from the game event system into short pop-ups that stack on
 * screen. Each broadcast raises msgCount and schedules a DOTween delay that grows by 0.4 seconds
 * for each pending message, so the pop-ups arrive staggered. When a delay ends, ShowTips clones
 * one of the four hidden templates found in Init and pushes the earlier live pop-ups upward. It
 * then adds the new one to the shared static list and runs a fade-in, hold and fade-out sequence
 * that destroys it. Start runs Init before ListenEvent, so the templates exist before any handler
 * can reach ShowTips.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using MainLogic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class KillBroad : MonoBehaviour
{
    /// <summary>
    /// Templates: killItem for a single kill, killsItem for counts other than one and five,
    /// kill5Item for five, and tipItem for the zero-kill tip. All four are hidden in Init and are
    /// only ever cloned.
    /// </summary>
    private GameObject killItem;
    private GameObject killsItem;
    private GameObject kill5Item;
    private GameObject tipItem;
    /// <summary>
    /// Counts pop-ups that are scheduled but have not finished fading in. Each queued message
    /// raises it, and ShowTips lowers it once the fade-in ends, so its value sets how far back in
    /// the queue a new message lands.
    /// </summary>
    private int msgCount;

    /// <summary>
    /// Static, so the stack of live pop-ups is shared by every KillBroad instance and survives
    /// scene changes until each entry's own sequence removes it or it is found destroyed.
    /// </summary>
    private static List<GameObject> s_toastObjects = new List<GameObject>();

    #region properity

    public void ListenEvent(string eventName, Action<object> listener)
    {
        MLFramework.Game.ListenEvent(eventName, listener);
    }

    public void RemoveAllEvent()
    {
        MLFramework.Game.RemoveAllEvent();
    }

    #endregion

    #region unity methods

    // Use this for initialization
    void Start()
    {
        Init();
        ListenEvent();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Unsubscribes the same two handlers that ListenEvent added, so the framework stops calling
    /// into this component after it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        MLFramework.Game.RemoveEvent("GC_USER_KILL_BRO_P", GC_USER_KILL_BRO_P);
        MLFramework.Game.RemoveEvent("GC_ROUND_DATA_P", GC_ROUND_DATA_P);
    }

    #endregion

    #region common methods

    /// <summary>
    /// Sets an absolute local Y of height × n + 50, not an offset, so the pop-up n places from the
    /// newest sits in a fixed slot. For a 60-unit-tall item and n = 2 the target is 170, reached in
    /// 0.2 seconds.
    /// </summary>
    public void MoveUp(GameObject go, int n)
    {
        float height = go.transform.GetComponent<RectTransform>().rect.height;

        float des = height * (n) + 50;
        go.transform.DOLocalMoveY(des, 0.1f * (n), false);
    }

    public void ShowTips(int userId, int kills, int deadId)
    {
        float delayTime = 1.5f;

        GameObject go = null;
        // Zero kills is the round tip queued by GC_ROUND_DATA_P. It has no players to fill in and
        // stays on screen for 4 seconds instead of 1.5.
        if (kills == 0)
        {
            delayTime = 4f;
            go = Instantiate(tipItem);
            go.transform.SetParent(transform, false);
            go.SetActive(true);
        }
        else
        {
            delayTime = 1.5f;
            EffectAudio.PlayKillAudio(kills);
            // Both players are looked up by user id in the room info. The victim is used only by
            // the single-kill layout.
            PlayerInfo killer = MLFramework.Lobby.RoomInfo.GetPlayerByUserID(userId);
            PlayerInfo victim = MLFramework.Lobby.RoomInfo.GetPlayerByUserID(deadId);
            if (kills == 1)
            {
                go = Instantiate(killItem);
                Image killedHeadImg = go.transform.Find("killedheadImg").GetComponent<Image>();
                Text killedName = go.transform.Find("killedName").GetComponent<Text>();

                String heroPath = String.Format("pictures/HeroIcon/{0}", victim.defaultHeroID);
                killedHeadImg.sprite = Resources.Load<Sprite>(heroPath);

                killedName.text = victim.name;
            }
            else if (kills == 5)
            {
                go = Instantiate(kill5Item);
            }
            else
            {
                // Used for 2, 3 and any count other than 1 and 5. Only 2 gets the 2kill sprite;
                // every other count gets 3kill, and SetNativeSize resizes the image to whichever
                // sprite was chosen.
                go = Instantiate(killsItem);
                Image kill = go.transform.Find("kill").GetComponent<Image>();
                if (kills == 2)
                {
                    kill.sprite = Resources.Load<Sprite>("BattleRes/UI/2kill");
                }
                else
                {
                    kill.sprite = Resources.Load<Sprite>("BattleRes/UI/3kill");
                }
                kill.SetNativeSize();
            }
            // Shared by every kill layout: the clone is parented here with its local values kept,
            // then filled with the killer's hero icon and name.
            go.transform.SetParent(transform, false);
            go.SetActive(true);
            Image headImg = go.transform.Find("headImg").GetComponent<Image>();
            Text selfName = go.transform.Find("selfName").GetComponent<Text>();
            String selfheroPath = String.Format("pictures/HeroIcon/{0}", killer.defaultHeroID);
            headImg.sprite = Resources.Load<Sprite>(selfheroPath);
            selfName.text = killer.name;
        }
        DG.Tweening.Sequence seq = DOTween.Sequence();
        CanvasGroup canvasGrp = go.transform.GetComponent<CanvasGroup>();
        // Alpha starts at 0, so the clone that was just activated stays invisible until the
        // fade-in runs.
        canvasGrp.alpha = 0;
        // Join starts the 0.5 s fade-in together with the 0.2 s rise of 50 units. The msgCount
        // callback therefore runs after the longer of the two, about 0.5 s in.
        var tween = go.transform.DOLocalMoveY(go.transform.localPosition.y + 50, 0.2f, false);
        var tween1 = canvasGrp.DOFade(1, 0.5f);
        var tween2 = canvasGrp.DOFade(0, 0.5f);
        seq.Append(tween);
        seq.Join(tween1);
        seq.AppendCallback(() =>
        {
            --msgCount;
        });

        seq.AppendInterval(delayTime);
        seq.Append(tween2);
        // Cleanup runs after the fade-out. A single-kill pop-up lasts 0.5 + 1.5 + 0.5 = 2.5
        // seconds; the tip lasts 5 seconds.
        seq.OnComplete(() =>
        {
            go.SetActive(false);
            go.transform.DOKill();
            s_toastObjects.Remove(go);
            Destroy(go);
        });

        // Drops entries whose objects were destroyed, since Unity's == null treats destroyed
        // objects as null. It then shifts each survivor: with three entries, index 0 gets n = 3,
        // index 1 gets n = 2 and index 2 gets n = 1. The oldest ends up highest and the new pop-up
        // takes the bottom.
        s_toastObjects.RemoveAll(o => o == null);
        for (int i = 0; i < s_toastObjects.Count; ++i)
        {
            MoveUp(s_toastObjects[i], s_toastObjects.Count - i);
        }
        s_toastObjects.Add(go);
    }

    private void GC_USER_KILL_BRO_P(object obj)
    {
        HERO_KILL_DATA killerData = (HERO_KILL_DATA) obj;
        int userId = killerData.userID;
        int killCount = killerData.cKillNum;
        int deadId = killerData.nDeathUser;
        ++msgCount;
        DG.Tweening.Sequence seq = DOTween.Sequence();
        // With msgCount now 1 the delay is 2.2 s. A second pending message waits 2.6 s and a third
        // waits 3.0 s, keeping the pop-ups 0.4 s apart.
        seq.AppendInterval(2.2f + (0.4f) * (msgCount - 1));
        seq.AppendCallback(() =>
        {
            // The first pop-up uses the single-kill layout with the victim, whatever the count.
            Show(userId, 1, deadId);
        });

        // A count of 4 stops after that first pop-up. Counts 2, 3 and 5 and above queue a second
        // pop-up one slot later.
        if (killCount == 4)
        {
            return;
        }

        if (killCount > 1)
        {
            ++msgCount;
            DG.Tweening.Sequence seq1 = DOTween.Sequence();
            seq1.AppendInterval(2.2f + (0.4f) * (msgCount - 1));
            seq1.AppendCallback(() =>
            {
                Show(userId, killCount, deadId);
            });
        }

        print("玩家=" + userId + "击杀数=" + killCount + "被杀者=" + deadId);
    }

    #endregion

    #region private methods

    /// <summary>
    /// Templates are found by child name. If a child is missing, Find returns null and reading
    /// gameObject from it throws.
    /// </summary>
    private void Init()
    {
        killItem = transform.Find("kill").gameObject;
        killsItem = transform.Find("kills").gameObject;
        kill5Item = transform.Find("kill5").gameObject;
        tipItem = transform.Find("tip").gameObject;
        killItem.SetActive(false);
        killsItem.SetActive(false);
        kill5Item.SetActive(false);
        tipItem.SetActive(false);
    }

    private void ListenEvent()
    {
        ListenEvent("GC_USER_KILL_BRO_P", GC_USER_KILL_BRO_P);
        ListenEvent("GC_ROUND_DATA_P", GC_ROUND_DATA_P);
    }

    private void GC_ROUND_DATA_P(object obj)
    {
        ROUND_DATA data = (ROUND_DATA) obj;
        // Only round number 11 queues the tip, and it uses a shorter 1-second base delay than kill
        // messages.
        if (data.nRound == 11)
        {
            ++msgCount;
            DG.Tweening.Sequence seq = DOTween.Sequence();
            seq.AppendInterval(1 + (0.4f) * (msgCount - 1));
            seq.AppendCallback(() =>
            {
                Show(0, 0, 0);
            });
        }
    }

    private void Show(int userId, int kills, int deadId)
    {
        ShowTips(userId, kills, deadId);
    }

    #endregion
}
