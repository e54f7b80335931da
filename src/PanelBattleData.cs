/*
 * Shows a sliding round-ranking panel. A SHOW_ROUNDDATA event slides the panel in from the left,
 * requests rank data from the game and activates the panel. The GC_HERO_ROUND_RANK_DATA_P reply is
 * reordered by SortList and written into rows by UpdateUi, which reuses existing rows and clones
 * the hidden template only when it runs out. Hiding, through the hide button or a tap on a hero
 * icon, slides the panel out by its width and deactivates it. It then dispatches SHOW_GAMEBTNS or
 * SHOW_HERODATA with that player's id.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using MainLogic;
using UnityEngine;
using UnityEngine.UI;

public class PanelBattleData : MonoBehaviour
{
    private MLGame m_game;

    private Button hideBtn;
    
    private Transform rootTrans;

    private GameObject dataListView;

    private GameObject dataItem;

    #region properity

    /// <summary>
    /// The anchored x of the info root as laid out, recorded in Init. Slide-in ends here, and
    /// slide-out ends one panel width to the left of it.
    /// </summary>
    private float defaultMoveX;
    private RectTransform rootRect;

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
    void Awake()
    { 
    }

    void Start()
    {
        m_game = MLFramework.Game;

        Init();
        ListenEvent();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Removes the two handlers added in ListenEvent.
    /// </summary>
    void OnDestroy()
    {
        MLFramework.Game.RemoveEvent(EventName.SHOW_ROUNDDATA, Show);
        MLFramework.Game.RemoveEvent("GC_HERO_ROUND_RANK_DATA_P", GC_HERO_ROUND_RANK_DATA_P);
    }

    #endregion

    #region common methods

    #endregion

    #region private methods

    private void Init()
    {
        rootTrans = transform.Find("info");
        rootRect = rootTrans.GetComponent<RectTransform>();
        defaultMoveX = rootRect.anchoredPosition.x;
        dataListView = rootTrans.Find("ScrollView/Viewport/Content").gameObject;
        dataItem = rootTrans.Find("playerItem").gameObject;
        
        hideBtn = transform.Find("hideImg").GetComponent<Button>();
        // Slides the root left by its own width over 0.2 s, then deactivates the panel and
        // dispatches SHOW_GAMEBTNS with no payload.
        hideBtn.onClick.AddListener(() =>
        {
            rootRect.DOAnchorPosX(defaultMoveX - rootRect.sizeDelta.x,0.2f).OnComplete(() =>
            {
                gameObject.SetActive(false);
                m_game.DispatchEvent(EventName.SHOW_GAMEBTNS, null);
            });
        });
        
        dataItem.SetActive(false);
        // The panel hides itself during setup; Show reactivates it when SHOW_ROUNDDATA arrives.
        gameObject.SetActive(false);
    }

    private void ListenEvent()
    {
        ListenEvent(EventName.SHOW_ROUNDDATA, Show);
        ListenEvent("GC_HERO_ROUND_RANK_DATA_P", GC_HERO_ROUND_RANK_DATA_P);
    }

    private void GC_HERO_ROUND_RANK_DATA_P(object data)
    {
        GAME_ROUND_RANK datas = (GAME_ROUND_RANK) data;
        List<USER_ROUND_RANK_DATA> dataList = datas.vList;
        // A null or empty list leaves the rows from the previous update as they were.
        if (dataList == null || dataList.Count == 0)
        {
            return;
        }
        UpdateUi(SortList(dataList));
    }

    /// <summary>
    /// Orders rows as the local player if alive, then other living players, then the dead, each
    /// group in received order. The passed-in list is cleared and refilled, so the caller's own
    /// list is the one reordered. [A dead, me 50 hp, B 20 hp] becomes [me, B, A], and a dead local
    /// player lands among the dead.
    /// </summary>
    private List<USER_ROUND_RANK_DATA> SortList(List<USER_ROUND_RANK_DATA> list)
    {
        USER_ROUND_RANK_DATA me = null;
        List<USER_ROUND_RANK_DATA> alive = new List<USER_ROUND_RANK_DATA>();
        List<USER_ROUND_RANK_DATA> death = new List<USER_ROUND_RANK_DATA>();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].userID == MLFramework.Lobby.LobbyData.master.id && list[i].nCurHp > 0)
            {
                me = list[i];
            }
            else if (list[i].nCurHp > 0)
            {
                alive.Add(list[i]);
            }
            else if (list[i].nCurHp <= 0)
            {
                death.Add(list[i]);
            }
        }

        list.Clear();
        if (me != null)
        {
            list.Add(me);
        }
        list.AddRange(alive);
        list.AddRange(death);
        return list;
    }

    private void UpdateUi(List<USER_ROUND_RANK_DATA> list)
    {
        if (list == null || list.Count == 0)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = null;

            // Row i reuses the i-th child when one exists. With 3 children and 5 entries, rows 3
            // and 4 are cloned from the template and parented with their local values kept.
            if (i + 1 > dataListView.transform.childCount)
            {
                go = Instantiate(dataItem);
                go.transform.SetParent(dataListView.transform, false);
            }
            else
            {
                go = dataListView.transform.GetChild(i).gameObject;
            }
            go.SetActive(true);

            Image headImg = go.transform.Find("headImg").GetComponent<Image>();
            Text nameTxt = go.transform.Find("nameTxt").GetComponent<Text>();
            Image heroImg = go.transform.Find("heroImg").GetComponent<Image>();
            Slider lifeSlider = go.transform.Find("lifeSlider").GetComponent<Slider>();
            Text deadTxt = go.transform.Find("deadTxt").GetComponent<Text>();
            Text damgTxt = go.transform.Find("damgTxt").GetComponent<Text>();
            Text killTxt = go.transform.Find("killTxt").GetComponent<Text>();

            nameTxt.text = list[i].userName;

            float curHp = list[i].nCurHp;
            float totalHp = list[i].nHpUp;
            // The ratio is set only for living players: 30 of 120 hp gives 0.25. For the dead the
            // slider is hidden and deadTxt is shown instead.
            if (list[i].nCurHp > 0)
            {
                lifeSlider.value = curHp / totalHp;
            }
            print("当前血量=" + curHp);
            lifeSlider.gameObject.SetActive(curHp > 0);
            deadTxt.gameObject.SetActive(curHp <= 0);
            damgTxt.text = list[i].nTotalDamage.ToString();
            killTxt.text = list[i].cKillNum.ToString();
            // An empty sIcon falls back to avatar 1.
            if (list[i].sIcon == string.Empty)
            {
                headImg.sprite = Resources.Load<Sprite>(string.Format("pictures/Avatars/{0}", 1));
            }
            else
            {
                headImg.sprite = Resources.Load<Sprite>(string.Format("pictures/Avatars/{0}", list[i].sIcon));
            }
            heroImg.sprite = Resources.Load<Sprite>(string.Format("pictures/HeroIcon/{0}", list[i].nHeroID));

            // The local player's bar uses the green fill sprite; everyone else's uses red.
            if (list[i].userID == MLFramework.Lobby.LobbyData.master.id)
            {
                lifeSlider.transform.Find("Fill Area/Fill").GetComponent<Image>().sprite = Resources.Load<Sprite>("BattleRes/UI/life_green");
            }
            else
            {
                lifeSlider.transform.Find("Fill Area/Fill").GetComponent<Image>().sprite = Resources.Load<Sprite>("BattleRes/UI/life_red");
            }

            // Dead players have their avatar, hero icon and name tinted grey.
            if (curHp <= 0)
            {
                headImg.color = Color.gray;
                heroImg.color = Color.gray;
                nameTxt.color = Color.gray;
            }
            // The index is copied in each iteration so every listener keeps its own row. Listeners
            // are cleared first because a reused row would otherwise collect one more handler on
            // each update.
            var index = i;
            heroImg.transform.GetComponent<Button>().onClick.RemoveAllListeners();
            heroImg.transform.GetComponent<Button>().onClick.AddListener(() =>
            {
                // The hide button is disabled during this slide-out and re-enabled once it
                // finishes.
                hideBtn.enabled = false;
                rootRect.DOAnchorPosX(defaultMoveX - rootRect.sizeDelta.x, 0.2f).OnComplete(() =>
                {
                    gameObject.SetActive(false);
                    hideBtn.enabled = true;
                    m_game.DispatchEvent(EventName.SHOW_HERODATA, list[index].userID);
                });
            });
        }
    }

    private void ShowAnim()
    {
        // Places the root one width to the left with y set to 0, then tweens it back to
        // defaultMoveX over 0.2 s.
        rootRect.anchoredPosition = new Vector3(- rootRect.sizeDelta.x, 0, 0);
        rootRect.DOAnchorPosX(defaultMoveX, 0.2f);
    }

    private void Show(object obj)
    {
        ShowAnim();
        // Only sends the request; the rows fill in later, when the GC_HERO_ROUND_RANK_DATA_P reply
        // arrives.
        m_game.CG_HERO_ROUND_RANK_DATA_REQ_P();
        gameObject.SetActive(true);
    }

    #endregion

    #region event handlers

    #endregion
}
