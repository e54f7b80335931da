/*
 * Runs the match-making screen from enrollment until the battle scene loads. Enrollment updates
 * show the waiting panel with a player count, and between server updates a coroutine raises that
 * count by one at random intervals, up to one short of the total. The room broadcast switches to
 * the result panel and lists the players. The stage data then rolls one spell column per selected
 * spell, pauses message handling and loads the battle scene four seconds later. A successful
 * cancel acknowledgement hides the screen, and clicking the screen swaps the tip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EnrollLayer : LobbyEventUI, IPointerClickHandler
{
    /// <summary>
    /// Static, so the previous tip survives across instances; it is passed to TipsConfig.RandomTips
    /// on each switch.
    /// </summary>
    private static string m_currentTips = string.Empty;

    private Transform m_spellScroll;
    private Transform m_playerInfo;

    int m_currPlayersCount; // 当前匹配到的玩家数
    int m_totalPlayersCount; // 需要匹配的总玩家数
    /// <summary>
    /// Handle of the running count-raising coroutine, used by StopAutoIncrease.
    /// </summary>
    Coroutine m_autoIncrease;

    private enum STAGE
    {
        SEARCHING, // 正在寻找对手
        READY // 找到对手，准备选技能
    }

    void Start()
    {
 
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Awake()
    {
        gameObject.SetActive(false);

        Button btnCancel = transform.Find("Panel_wait/Button_cancel").GetComponent<Button>();
        btnCancel.onClick.AddListener(() =>
        {
            MainLogic.MLFramework.Lobby.ReqCancelEnrollMatch();
        });

        m_spellScroll = transform.Find("Panel_result/Panel_spells/SpellScroll");
        // The row and column templates are detached, so they no longer count among the content
        // children that ShowPlayers and PlayRollSpellsAnim reuse, and they serve only as clone
        // sources.
        m_spellScroll.SetParent(null, false);
        m_playerInfo = transform.Find("Panel_result/Panel_players/player");
        m_playerInfo.SetParent(null, false);

        ListenEvent();
    }

    void ListenEvent()
    {
        ListenEvent("GC_MATCH_ENROLL_DATA_P", OnEnrollStateChanged);
        ListenEvent("GC_MATCH_CANCEL_ENROLL_ACK_P", OnEnrollCanceled);
        ListenEvent("MC_MATCH_START_MATCH_FAILED_P", OnEnterGameFailed);
        ListenEvent("GC_MATCH_ENTER_ROOM_BROADCAST_P", OnRoomPlayersReceived);
        ListenEvent("GC_SCENE_READY_STAGE_DATA_P", OnSpellsReceived);
    }

    /// <summary>
    /// 刷新当前匹配进度
    /// </summary>
    public void RefreshEnrollProgress(int curr, int total)
    {
        Text txtEnrollInfo = transform.Find("Panel_wait/Text_progress").GetComponent<Text>();
        txtEnrollInfo.text = string.Format("{0}/{1}", curr, total);
    }

    void AutoIncreaseProcess()
    {
        StopAutoIncrease();
        // Any earlier chain is stopped first, so only one chain raises the count at a time.
        m_autoIncrease = StartCoroutine(DelayIncrease(2f));
    }

    IEnumerator DelayIncrease(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Stops one short of the total and leaves the last slot to the server. Example with a
        // total of 4: the shown count climbs 0, 1, 2, 3 and stops, and each step after the first
        // waits a random 0.8 to 4 seconds.
        if (m_currPlayersCount < m_totalPlayersCount - 1)
        {
            m_currPlayersCount++;
            RefreshEnrollProgress(m_currPlayersCount, m_totalPlayersCount);

            yield return DelayIncrease(Random.Range(0.8f, 4f));
        }
    }

    void StopAutoIncrease()
    {
        if (m_autoIncrease != null)
            StopCoroutine(m_autoIncrease);
    }

    public void OnEnrollStateChanged(object data)
    {
        MainLogic.Match_Enroll_Data enrollData = (MainLogic.Match_Enroll_Data)data;

        // 如果是打开界面
        if (!gameObject.activeSelf)
        {
            // 初始化tips
            SwitchTips();
            // 当前匹配玩家数置0
            m_currPlayersCount = 0;
        }

        gameObject.SetActive(true);

        // The shown count only grows, so a server count below the locally raised one is ignored; a
        // shown 3 with a server 2 keeps 3.
        if (enrollData.cCurPlayerNum > m_currPlayersCount)
        {
            m_currPlayersCount = enrollData.cCurPlayerNum;
        }
        m_totalPlayersCount = enrollData.cAllPlayerNum;
        RefreshEnrollProgress(m_currPlayersCount, m_totalPlayersCount);

        // Each update restarts the rising chain while the count is below total - 1, and stops it
        // otherwise.
        if (m_currPlayersCount < m_totalPlayersCount - 1)
        {
            AutoIncreaseProcess();
        }
        else
        {
            StopAutoIncrease();
        }

        SwitchStatge(STAGE.SEARCHING);
    }

    void OnEnrollCanceled(object data)
    {
        MainLogic.Match_Cancel_Enroll_Result reData = (MainLogic.Match_Cancel_Enroll_Result)data;
        // On failure the screen stays open and only a toast is shown.
        if (reData.bResult)
        {
            StopAutoIncrease();
            gameObject.SetActive(false);
        }
        else
        {
            PublicUI.Toast(LanguageConfig.StringOfLanguage.GetLanguageString("CancelEnrollFailed"));
        }
    }

    void OnEnterGameFailed(object data)
    {
        PublicUI.Toast(LanguageConfig.StringOfLanguage.GetLanguageString("StartMatchFailed"));
    }

    void OnRoomPlayersReceived(object data)
    {
        // 显示界面
        gameObject.SetActive(true);

        List<MainLogic.PlayerInfo> players = MainLogic.MLFramework.Lobby.RoomInfo.playerList;
        SwitchStatge(STAGE.READY);

        EffectAudio.PlayMatchAudio();

        // 显示玩家信息
        ShowPlayers(players);
    }

    void OnSpellsReceived(object obj)
    {
        MainLogic.SCENE_READY_STAGE_DATA data = (MainLogic.SCENE_READY_STAGE_DATA)obj;
        PlayRollSpellsAnim(data.UseSkillList, data.allSkillList);

        // Message handling is paused so nothing else is processed before the scene change.
        // EnterBattle is invoked by its name, so renaming it breaks the call.
        MainLogic.MLFramework.GetInstance().PauseMessageHandle();
        Invoke("EnterBattle", 4);
    }

    void ShowPlayers(List<MainLogic.PlayerInfo> players)
    {
        Transform content = transform.Find("Panel_result/Panel_players");
        // Existing children are reused in order, extra rows are cloned from the detached template,
        // and surplus children are hidden rather than destroyed.
        for (int i = 0; i < players.Count; i++)
        {
            MainLogic.PlayerInfo player = players[i];
            PlayerInfoItem item;
            if (i < content.childCount)
            {
                item = content.GetChild(i).GetComponent<PlayerInfoItem>();
                item.gameObject.SetActive(true);
            }
            else
            {
                GameObject newItem = GameObject.Instantiate(m_playerInfo.gameObject);
                newItem.transform.SetParent(content, false);
                newItem.SetActive(true);
                item = newItem.GetComponent<PlayerInfoItem>();
            }
            item.LoadPlayerInfo(players[i]);
        }
        for(int i = content.childCount - 1; i >= players.Count; i--)
        {
            Transform child = content.GetChild(i);
            child.gameObject.SetActive(false);
        }
    }

    void PlayRollSpellsAnim(List<int> selectedSpells, List<int> allSpells)
    {
        Transform content = transform.Find("Panel_result/Panel_spells");
        int sel = selectedSpells.Count;
        for (int i = 0; i < sel; i++)
        {
            RollingSpell scroll;
            if (i < content.childCount)
            {
                Transform child = content.GetChild(i);
                scroll = child.GetComponent<RollingSpell>();
            }
            else
            {
                GameObject newScroll = GameObject.Instantiate(m_spellScroll.gameObject);
                newScroll.transform.SetParent(content, false);
                scroll = newScroll.GetComponent<RollingSpell>();
            }

            scroll.gameObject.SetActive(true);

            // 构造总样本
            int rightSpell = selectedSpells[i];
            // The distractors are a copy of all spells with one occurrence of the chosen spell
            // removed, then trimmed at random to at most six.
            List<int> temp = new List<int>(allSpells);
            temp.Remove(rightSpell);

            // 避免干扰项过多
            while (temp.Count > 6)
            {
                int index = Random.Range(0, temp.Count);
                temp.RemoveAt(index);
            }
            
            // 构造样本
            List<int> spells = new List<int>();
            int count = temp.Count;
            // While temp still has entries, spells.Count cannot exceed count, so this moves every
            // remaining distractor into spells in random order.
            while(spells.Count <= count && temp.Count > 0)
            {
                int index = Random.Range(0, temp.Count);
                spells.Add(temp[index]);
                temp.RemoveAt(index);
            }

            // 选项不足的情况
            while(spells.Count < 6)
            {
                // Padding draws from the full list, so it can repeat entries or include the chosen
                // spell. Example: 4 spells in total give 3 distractors plus 3 random picks.
                int index = Random.Range(0, allSpells.Count);
                spells.Add(allSpells[index]);
            }
            
            // Each column starts 0.1 s after the previous one, and RollingSpell places rightSpell
            // at the top of the list.
            scroll.DoRollSpells(spells, rightSpell, 0.1f * i);
        }
        for (int i = content.childCount - 1; i >= sel; i--)
        {
            Transform child = content.GetChild(i);
            child.gameObject.SetActive(false);
        }
    }

    void SwitchStatge(STAGE stage)
    {
        switch (stage)
        {
            case STAGE.SEARCHING:
                ShowSearchingStage();
                break;
            case STAGE.READY:
                // Leaving the search stage stops the rising count.
                StopAutoIncrease();
                ShowReadyStatge();
                break;
            default:
                break;
        }
    }

    void ShowSearchingStage()
    {
        transform.Find("Panel_wait").gameObject.SetActive(true);
        transform.Find("Panel_result").gameObject.SetActive(false);

        Transform scroll = transform.Find("Panel_search");
        Animator animator = scroll.GetComponent<Animator>();
        animator.Play("Searching");
    }

    void ShowReadyStatge()
    {
        transform.Find("Panel_wait").gameObject.SetActive(false);
        transform.Find("Panel_result").gameObject.SetActive(true);

        Transform scroll = transform.Find("Panel_search");
        Animator animator = scroll.GetComponent<Animator>();
        // The same Panel_search animator plays Searching in the search stage and Waiting here.
        animator.Play("Waiting");
    }

    void SwitchTips()
    {
        Text tipsText = transform.Find("Tips").GetComponent<Text>();
        m_currentTips = TipsConfig.RandomTips(m_currentTips);
        tipsText.text = string.Format("{0}\n{1}", LanguageConfig.StringOfLanguage.GetLanguageString("EnrollTips"), m_currentTips);
    }

    void EnterBattle()
    {
        SceneLoader.LoadScene("Battle");
    }

    // 随机tips
    public void OnPointerClick(PointerEventData eventData)
    {
        SwitchTips();
    }
}
