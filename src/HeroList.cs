/*
 * Keeps the turn-order strip of player portraits in sync with battle events. m_playerList holds
 * living players in display order: waiting players first, then players who are done, each group
 * sorted by ComparePlayer. Dead players are moved to m_diedList and leave the strip. m_playerItems
 * holds the portrait objects, with item i drawn at GetItemPosition(i). Speed, action and death
 * events update a HeroAttribute, re-sort the players and queue an animation in m_animList.
 * PlayNextAnim starts only the head of the queue when nothing is playing, and each sequence's
 * OnComplete dequeues it and starts the next. LoadPlayersInfo waits for the queue to drain before
 * rebuilding the strip.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using MainLogic;

/// <summary>
/// 英雄列表管理，负责英雄排序、头像更新等
/// </summary>
public class HeroList : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so Instance is null before this component has started.
    /// </summary>
    private static HeroList s_instance = null;

    [SerializeField]
    public GameObject m_playerItemTemplate;
    
    private List<PlayerInfo> m_playerList = new List<PlayerInfo>();
    private List<PlayerInfo> m_waitList = new List<PlayerInfo>();
    private List<PlayerInfo> m_doneList = new List<PlayerInfo>();
    private List<PlayerInfo> m_diedList = new List<PlayerInfo>();

    private List<GameObject> m_playerItems = new List<GameObject>();

    /// <summary>
    /// Non-null while a sequence plays; PlayNextAnim treats it as the busy flag.
    /// </summary>
    private Sequence m_resortAnim = null;
    /// <summary>
    /// Queued moves as (old index, new index). A null new index means the item at the old index is
    /// removed. An entry stays at the head until its sequence completes.
    /// </summary>
    private List<KeyValuePair<int, int?>> m_animList = new List<KeyValuePair<int, int?>>();

    public static HeroList Instance { get { return s_instance; } }

    private void Start()
    {
        s_instance = this;
    }

    private void Update()
    {
        // The down arrow moves portrait 0 to slot 5. Only m_playerItems is reordered; m_playerList
        // is left as it was.
        if (Input.GetKeyDown(KeyCode.DownArrow) && m_playerItems.Count > 5)
        {
            PushAnim(0, 5);
        }
    }

    /// <summary>
    /// 加载英雄信息
    /// </summary>
    /// <param name="players"></param>
    public void LoadPlayersInfo(List<PlayerInfo> players)
    {
        // When players is m_playerList itself, clearing would also empty the source, so the
        // existing list is kept and only re-sorted and refilled.
        if (players != m_playerList)
        {
            m_playerList.Clear();
            m_waitList.Clear();
            m_doneList.Clear();
            m_playerList.AddRange(players);
        }

        StartCoroutine(LoadPlayersCorutine());
    }

     private IEnumerator LoadPlayersCorutine()
    {
        // Waits one fixed step at a time so FillDataToUI does not reposition items that a queued
        // sequence is still moving.
        while (m_animList.Count > 0)
        {
            yield return new WaitForFixedUpdate();
        }
        
        // 对玩家进行排序
        SortPlayers();
        // 填充数据
        FillDataToUI(m_playerList);
    }

    /// <summary>
    /// Living players sort before dead ones, then not-done before done, then higher speed first,
    /// then lower chairID. For speeds 8 (a) and 5 (b), 5 - 8 = -3, so a comes first.
    /// </summary>
    private int ComparePlayer(PlayerInfo a, PlayerInfo b)
    {
        bool aDied = a.HeroAttribute.Died, bDied = b.HeroAttribute.Died;
        if (aDied != bDied)
        {
            return aDied ? 1 : -1;
        }

        if (a.HeroAttribute.Done != b.HeroAttribute.Done)
        {
            return a.HeroAttribute.Done ? 1 : -1;
        }
        
        int speedCompare = b.HeroAttribute.Speed - a.HeroAttribute.Speed;
        if (speedCompare != 0)
        {
            return speedCompare;
        }

        return a.chairID - b.chairID;
    }

    /// <summary>
    /// Speed only reorders within a group; a move is animated only when the player's index actually
    /// changed.
    /// </summary>
    public void OnHeroSpeedChanged(int userID, int speed)
    {
        var oldIndex = GetHeroIndex(userID);
        if (oldIndex == null)
        {
            Debug.LogErrorFormat("Hero not found, ID:{0}", userID);
            return ;
        }

        var heroAttr = m_playerList[oldIndex.Value].HeroAttribute;
        heroAttr.Speed = speed;

        SortPlayers();

        var newIndex = GetHeroIndex(userID);
        if (oldIndex == newIndex)
        {
            return ;
        }

        PushAnim(oldIndex.Value, newIndex.Value);
    }

    /// <summary>
    /// With no ID, the current head finishes its action. Otherwise, every waiting player ahead of
    /// userID is marked done until userID leads or the head is already done. For example, with
    /// A,B,C and userID C, A finishes (B,C,A), then B finishes (C,A,B), and the loop stops.
    /// </summary>
    public void OnHeroWillAction(int userID = 0)
    {
        if (userID == 0)
        {
            if (m_playerList.Count > 0)
            {
                OnHeroActionDone(m_playerList[0].id);
            }
        }
        else
        {
            var index = GetHeroIndex(userID);
            if (index == null)
            {
                Debug.LogWarningFormat("未找到对应玩家，userID:{0}", userID);
                return ;
            }

            // Each OnHeroActionDone call re-sorts m_playerList, so the head is checked again on
            // every pass.
            while (m_playerList.Count > 0 && m_playerList[0].id != userID && !m_playerList[0].HeroAttribute.Done)
            {
                OnHeroActionDone(m_playerList[0].id);
            }
        }
    }

    /// <summary>
    /// A done player moves behind all waiting players. For example, head A of waiting A,B,C becomes
    /// B,C,A, which queues a move from 0 to 2.
    /// </summary>
    public void OnHeroActionDone(int userID)
    {
        var oldIndex = GetHeroIndex(userID);
        if (oldIndex == null)
        {
            Debug.LogWarningFormat("未找到对应玩家，userID:{0}", userID);
            return ;
        }

        var index = oldIndex.Value;
        GetPlayerByID(userID).HeroAttribute.Done = true;

        SortPlayers();

        var newIndex = GetHeroIndex(userID);
        if (newIndex == null)
        {
            Debug.LogErrorFormat("未找到对应玩家，userID:{0}", userID);
            return ;
        }

        if (newIndex == index)
        {
            return ;
        }

        PushAnim(index, newIndex.Value);
    }

    /// <summary>
    /// The index is taken before sorting because the dead player then leaves m_playerList; the
    /// queued removal fades out and destroys the portrait at that index.
    /// </summary>
    public void OnHeroDied(int userID)
    {
        var index = GetHeroIndex(userID);
        if (index == null)
        {
            Debug.LogErrorFormat("未找到对应玩家，userID:{0}", userID);
            return ;
        }
        PlayerInfo player = GetPlayerByID(userID);

        HeroAttribute heroAttr = GetPlayerByID(userID).HeroAttribute;
        heroAttr.Died = true;
        
        SortPlayers();

        PushAnim(index.Value);
    }

    /// <summary>
    /// Strength is not part of ComparePlayer, so there is no re-sort. The same index is used into
    /// m_playerItems, which relies on both lists being in the same order. No current flag is
    /// passed, so the select marker is left unchanged.
    /// </summary>
    public void OnHeroStrengthChanged(int userID, int strength)
    {
        var index = GetHeroIndex(userID);
        if (index == null)
        {
            return ;
        }

        PlayerInfo player = m_playerList[index.Value];
        player.HeroAttribute.Strength = strength;

        GameObject item = GetHeroItemAt(index.Value);
        FillHeroInfoToItem(item, player);
    }

    /// <summary>
    /// Adds only when absent and removes only when present, so a list never holds a player twice.
    /// </summary>
    private void DealPlayerWithList(PlayerInfo player, List<PlayerInfo> list, bool add)
    {
        var contains = list.Contains(player);
        if (add && !contains)
        {
            list.Add(player);
        }
        else if (!add && contains)
        {
            list.Remove(player);
        }
    }

    // 试图加入玩家到指定的列表，同时会从其他两个列表内删除
    private void TryAddPlayerToStateList(PlayerInfo player, List<PlayerInfo> listToAdd)
    {
        DealPlayerWithList(player, m_waitList, listToAdd == m_waitList);
        DealPlayerWithList(player, m_doneList, listToAdd == m_doneList);
        DealPlayerWithList(player, m_diedList, listToAdd == m_diedList);
    }

    // 根据当前状态对英雄进行排序
    private void SortPlayers()
    {
        foreach (var player in m_playerList)
        {
            if (player.HeroAttribute.Died)
            {
                TryAddPlayerToStateList(player, m_diedList);
            }
            else if (player.HeroAttribute.Done)
            {
                TryAddPlayerToStateList(player, m_doneList);
            }
            else
            {
                TryAddPlayerToStateList(player, m_waitList);
            }
        }

        m_waitList.Sort(ComparePlayer);
        m_doneList.Sort(ComparePlayer);

        m_playerList.Clear();
        m_playerList.AddRange(m_waitList);
        m_playerList.AddRange(m_doneList);
    }

    private void PushAnim(int indexOld, int? indexNew = null)
    {
        m_animList.Add(new KeyValuePair<int, int?>(indexOld, indexNew));
        PlayNextAnim();
    }

    /// <summary>
    /// Does nothing while a sequence is playing; that sequence's OnComplete calls back here.
    /// </summary>
    private void PlayNextAnim()
    {
        if (m_animList.Count > 0)
        {
            var indexs = m_animList[0];
            int indexOld = indexs.Key;
            int? indexNew = indexs.Value;
            
            if (m_resortAnim == null)
            {
                if (indexNew == null)
                {
                    PlayHeroDiedAnim(indexOld);
                }
                else
                {
                    PlayResortAnim(indexOld, indexNew.Value);
                }
            }
        }
    }

    /// <summary>
    /// The moved item fades out over 0.15s and is hidden. The items between its old and new slots
    /// then slide one slot toward the gap over 0.2s. Finally it reappears at its new slot and fades
    /// in. For old 1 and new 3, items 2 and 3 slide to slots 1 and 2. For old 3 and new 1, items 1
    /// and 2 slide to slots 2 and 3.
    /// </summary>
    private void PlayResortAnim(int indexOld, int indexNew)
    {
        m_resortAnim = DOTween.Sequence();
        var changedItem = GetHeroItemAt(indexOld);
        var changedAplha = changedItem.GetComponent<CanvasGroup>();
        m_resortAnim.Append(changedAplha.DOFade(0, 0.15f));
        m_resortAnim.AppendCallback(() => {
            changedItem.SetActive(false);
        });

        int indexStart, indexEnd;
        bool moveLeft = indexNew < indexOld;
        if (!moveLeft)
        {
            indexStart = indexOld + 1;
            indexEnd = indexNew;
        }
        else
        {
            indexStart = indexNew;
            indexEnd = indexOld - 1;
        }

        for (int i = indexStart; i <= indexEnd; ++i)
        {
            int index;
            if (moveLeft)
            {
                index = i + 1;
            }
            else
            {
                index = i - 1;
            }

            var pos = GetItemPosition(index);
            var item = GetHeroItemAt(i);
            var rectTransform = item.GetComponent<RectTransform>();
            m_resortAnim.Join(rectTransform.DOAnchorPosX(pos.x, 0.2f));
        }

        // The list is reordered now, while the sequence plays later; the slide targets above were
        // computed from the old order.
        m_playerItems.RemoveAt(indexOld);
        m_playerItems.Insert(indexNew, changedItem);
        m_resortAnim.AppendCallback(()=>
        {
            changedItem.SetActive(true);
                var rectTransform = changedItem.GetComponent<RectTransform>();
                rectTransform.anchoredPosition = GetItemPosition(indexNew);
            // After the reorder, only the new item 0 shows the select marker.
            ResetCurrentHero();
        });

        m_resortAnim.Append(changedAplha.DOFade(1, 0.15f));
        m_resortAnim.OnComplete(()=>
        {
            m_resortAnim = null;
            m_animList.RemoveAt(0);
            PlayNextAnim();
        });
    }

    /// <summary>
    /// The item is removed from the list before positions are computed, so GetItemPosition uses the
    /// reduced count and re-centres every remaining item. The dead item fades out over 0.3s and is
    /// then destroyed.
    /// </summary>
    private void PlayHeroDiedAnim(int index)
    {
        m_resortAnim = DOTween.Sequence();
        var changedItem = GetHeroItemAt(index);
        var changedAplha = changedItem.GetComponent<CanvasGroup>();
        m_resortAnim.Append(changedAplha.DOFade(0, 0.3f));
        m_resortAnim.AppendCallback(() => {
            Destroy(changedItem);
        });

        m_playerItems.RemoveAt(index);
        for (int i = 0; i < m_playerItems.Count; ++i)
        {
            GameObject item = m_playerItems[i];

            var pos = GetItemPosition(i);
            var rectTransform = item.GetComponent<RectTransform>();
            m_resortAnim.Join(rectTransform.DOAnchorPos(pos, 0.2f));
        }

        m_resortAnim.OnComplete(()=>
        {
            m_resortAnim = null;
            m_animList.RemoveAt(0);
            PlayNextAnim();
        });
    }

    /// <summary>
    /// The first pass finds or creates each player's hero_{id} item, moves it to index i in
    /// m_playerItems, and marks only the first player as current. Positions are set in a second
    /// pass because GetItemPosition depends on the final item count.
    /// </summary>
    private void FillDataToUI(List<PlayerInfo> players)
    {
        for (int i = 0; i < players.Count; ++i)
        {
            PlayerInfo player = players[i];
            GameObject item = GetHeroItemByID(player.id, true);
            item.SetActive(true);
            CanvasGroup alpha = item.GetComponent<CanvasGroup>();
            alpha.alpha = 1;

            m_playerItems.Remove(item);
            if (i < m_playerItems.Count)
            {
                m_playerItems.Insert(i, item);
            }
            else
            {
                m_playerItems.Add(item);
            }

            FillHeroInfoToItem(item, player, i == 0);
        }

        for (int i = 0; i < players.Count; ++i)
        {
            PlayerInfo player = players[i];
            GameObject item = GetHeroItemByID(player.id, true);
            RectTransform rectTransform = item.GetComponent<RectTransform>();
            rectTransform.anchoredPosition = GetItemPosition(i);
        }
    }

    private void ResetCurrentHero()
    {
        for (int i = 0; i < m_playerItems.Count; ++i)
        {
            GameObject item = m_playerItems[i];
            Image selectImg = item.transform.Find("select").GetComponent<Image>();
            selectImg.gameObject.SetActive(i == 0);
        }
    }

    /// <summary>
    /// Dead heroes are tinted gray. Listeners are cleared before adding one, so repeated fills do
    /// not stack clicks. A click dispatches SHOW_HERODATA with the player's id, which HeroInfo.Show
    /// receives. A null bCurrPlayer leaves the select marker as it was.
    /// </summary>
    private void FillHeroInfoToItem(GameObject item, PlayerInfo player, bool? bCurrPlayer = null)
    {
        Image img = item.transform.Find("heroIcon").GetComponent<Image>();
        img.sprite = Resources.Load<Sprite>(string.Format("pictures/HeroIcon/{0}", player.defaultHeroID));

        if (player.HeroAttribute.Died)
        {
            img.color = Color.gray;
        }
        else
        {
            img.color = Color.white;
        }

        var btn = img.GetComponent<Button>();
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() => {
            MLFramework.Game.DispatchEvent(EventName.SHOW_HERODATA, player.id);
        });

        if (bCurrPlayer != null)
        {
            Image selectImg = item.transform.Find("select").GetComponent<Image>();
            selectImg.gameObject.SetActive(bCurrPlayer.Value);
        }

        bool isSelf = player.id == MLFramework.Lobby.LobbyData.master.id;
        item.transform.Find("self").gameObject.SetActive(isSelf);

        // The label under speedBack shows Strength, not Speed.
        Text speedTxt = item.transform.Find("speedBack/text").GetComponent<Text>();
        speedTxt.text = string.Format("{0}", player.HeroAttribute.Strength);
    }

    private int? GetHeroIndex(int userID)
    {
        for (int i = 0; i < m_playerList.Count; ++i)
        {
            if (m_playerList[i].id == userID)
            {
                return i;
            }
        }

        return null;
    }

    private PlayerInfo GetPlayerByID(int userID)
    {
        var index = GetHeroIndex(userID);
        if (index != null)
        {
            return m_playerList[index.Value];
        }

        return null;
    }

    /// <summary>
    /// Looks up a child named hero_{id} and instantiates one from the template whenever none
    /// exists, regardless of bCreate.
    /// </summary>
    private GameObject GetHeroItemByID(int userID, bool bCreate=false)
    {
        string itemName = string.Format("hero_{0}", userID);
        var item = transform.Find(itemName);
        if (item == null)
        {
            var newItem = Instantiate(m_playerItemTemplate);
            newItem.transform.SetParent(transform, false);
            newItem.name = itemName;

            return newItem;
        }
        return item.gameObject;
    }

    /// <summary>
    /// Clones only when the index is past the end and bCreate is set; the clone is not added to
    /// m_playerItems. Otherwise the list is indexed directly, and an out-of-range index throws.
    /// </summary>
    private GameObject GetHeroItemAt(int index, bool bCreate=false)
    {
        if (index >= m_playerItems.Count && bCreate)
        {
            var newItem = Instantiate(m_playerItemTemplate);
            newItem.transform.SetParent(transform, false);
            
            return newItem;
        }

        return m_playerItems[index];
    }

    /// <summary>
    /// Centres the strip on x = 0 with slots 150 apart. With 4 items, index 0 gives (0 - 2 + 0.5) *
    /// 150 = -225 and index 3 gives 225. With 5 items, index 2 gives 0.
    /// </summary>
    private Vector2 GetItemPosition(int index, int? total = null)
    {
        if (total == null)
        {
            total = m_playerItems.Count;
        }
         return new Vector2((index - total.Value / 2f + 0.5f) * 150, 0);
    }

    /// <summary>
    /// Writes one line per player in current display order.
    /// </summary>
    private void LogCurrentPlayers()
    {
        var debugStr = "Players info:\n";
        for (int i = 0; i < m_playerList.Count; ++i)
        {
            PlayerInfo player = m_playerList[i];
            var logStr = string.Format("id:{0}, speed:{1}, done:{2}, died:{3}, strength:{4}\n", 
                                       player.id,
                                       player.HeroAttribute.Speed,
                                       player.HeroAttribute.Done,
                                       player.HeroAttribute.Died,
                                       player.HeroAttribute.Strength);
            debugStr += logStr;
        }
        Debug.Log(debugStr);
    }
}
