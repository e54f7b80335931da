/*
 * Shows one player's hero details in a slide-in panel: name, portrait, skill icon and text, HP bar
 * and text, strength, speed, and the active buffs. Start caches MLFramework.Game, loads the hero
 * and buff config, finds the child widgets by path and hides the panel, then subscribes Show and
 * Hide to the SHOW_HERODATA and HIDE_HERODATA events. Show casts the event payload to a user ID,
 * fills the widgets from the battle's player controller, the room's player info and the config,
 * then slides the panel in. Hide and the hide button slide it out and deactivate it. The slide
 * animations dispatch HIDE_GAMEBTNS and SHOW_GAMEBTNS so the game buttons give way to the panel.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using MainLogic;

public class HeroInfo : MonoBehaviour
{
    /// <summary>
    /// Must be set in the inspector; its BattleMgn component supplies the PlayerController for the
    /// user being shown.
    /// </summary>
    public Transform gameMgn;

    private MLGame m_game;

    private Transform rootTransform;
    private Transform attriRootTransform;

    private Button hideBtn;

    private Image headImg;
    private Image skillImg;

    private Text nameTxt;
    private Text powTxt;
    private Text speedTxt;
    private Text hpTxt;
    private Text skillTxt;
    private Text skillDescTxt;

    private Slider hpSlider;

    private GameObject buffContentListView;
    private GameObject buffItem;

    /// <summary>
    /// Resting x of info_bg, captured in Init. Slide-in ends here, and slide-out ends one panel
    /// width to the left of it.
    /// </summary>
    private float defaultMoveX;
    private List<HeroListConfig.HeroConfigClass> heroJsonList;

    /// <summary>
    /// Must be set in the inspector; the sign of its anchored x decides which slide-in variant
    /// ShowAnim plays.
    /// </summary>
    public Transform btnTrans;
    /// <summary>
    /// Keyed by buff ID. UpdateBuffList indexes it directly, so a buff ID absent from the config
    /// throws KeyNotFoundException.
    /// </summary>
    private Dictionary<int, BuffDescConfig.BuffClass> buffDic;

    /// <summary>
    /// True from the start of a slide-in until its tween completes, so a repeated Show does not
    /// restart it; HideAnim does not check it.
    /// </summary>
    private bool isAction = false;

    public void ListenEvent(string eventName, System.Action<object> listener)
    {
        MLFramework.Game.ListenEvent(eventName, listener);
    }

    public void RemoveAllEvent()
    {
        MLFramework.Game.RemoveAllEvent();
    }

    void Awake()
    {

    }

    /// <summary>
    /// Listeners are registered last, after Init has found every widget that Show writes to.
    /// </summary>
    void Start()
    {
        m_game = MLFramework.Game;
        InitData();
        Init();
        ListenEvent();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Mirrors ListenEvent by removing the same two handlers.
    /// </summary>
    void OnDestroy()
    {
        MLFramework.Game.RemoveEvent(EventName.SHOW_HERODATA, Show);
        MLFramework.Game.RemoveEvent(EventName.HIDE_HERODATA, Hide);
    }

    void ListenEvent()
    {
        ListenEvent(EventName.SHOW_HERODATA, Show);
        ListenEvent(EventName.HIDE_HERODATA, Hide);
    }

    void InitData()
    {
        // 获取英雄配置
        heroJsonList = HeroListConfig.HeroConfigList();
        // 获取BUFF配置
        buffDic = BuffDescConfig.GetBuffDic();
    }

    void Init()
    {
        // Paths are fixed; if a child is missing, Find returns null and the GetComponent call
        // after it throws.
        rootTransform = transform.Find("info_bg");
        defaultMoveX = rootTransform.GetComponent<RectTransform>().anchoredPosition.x;
        attriRootTransform = rootTransform.Find("heroInfo");

        headImg = attriRootTransform.Find("headImg").GetComponent<Image>();
        skillImg = rootTransform.Find("skill/skillImg").GetComponent<Image>();

        hpSlider = attriRootTransform.Find("lifeSlider").GetComponent<Slider>();

        nameTxt = attriRootTransform.Find("nameTxt").GetComponent<Text>();
        powTxt = attriRootTransform.Find("powTxt").GetComponent<Text>();
        speedTxt = attriRootTransform.Find("speedTxt").GetComponent<Text>();

        hpTxt = attriRootTransform.Find("lifeTxt").GetComponent<Text>();

        skillTxt = rootTransform.Find("skill/skillName").GetComponent<Text>();
        skillDescTxt = rootTransform.Find("skill/skillDescTxt").GetComponent<Text>();

        buffContentListView = rootTransform.Find("ScrollView/Viewport/Content").gameObject;
        // The template stays inactive; UpdateBuffList clones it and activates only the clones.
        buffItem = rootTransform.Find("buffItem").gameObject;
        buffItem.SetActive(false);

        hideBtn = transform.Find("hideImg").GetComponent<Button>();
        hideBtn.onClick.AddListener(() => {
            HideAnim();
        });

        // The panel starts hidden; Show activates it.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 更新英雄信息
    /// </summary>
    public void UpdateHeroAtrriUi(int userId)
    {
        // Live HP comes from the battle's PlayerController, strength and speed from the room's
        // HeroAttribute, and static name and skill data from the config entry for defaultHeroID.
        BattleMgn battleMgn = gameMgn.GetComponent<BattleMgn>();
        PlayerController playerController = battleMgn.GetPlayerByUserID(userId).GetComponent<PlayerController>();

        PlayerInfo playerInfo = MLFramework.Lobby.RoomInfo.GetPlayerByUserID(userId);
        HeroAttribute heroAttr = playerInfo.HeroAttribute;

        // 基础属性
        HeroListConfig.HeroConfigClass heroConfigClass = GetHeroAttrById(playerInfo.defaultHeroID);

        nameTxt.text = heroConfigClass.name;
        headImg.sprite = Resources.Load<Sprite>(string.Format("pictures/HeroIcon/{0}", heroConfigClass.id));
        skillImg.sprite = Resources.Load<Sprite>(string.Format("pictures/HeroSkillIcon/{0}", heroConfigClass.skillid));
        // The float casts force real division, so 30 HP of 120 gives 0.25 rather than 0.
        hpSlider.value = (float)playerController.GetHP() / (float)playerController.GetMaxHP();
        hpTxt.text = playerController.GetHP() + "/" + playerController.GetMaxHP();
        powTxt.text = heroAttr.Strength.ToString();
        speedTxt.text = heroAttr.Speed.ToString();
        skillTxt.text = heroConfigClass.skillname;
        skillDescTxt.text = heroConfigClass.skilldesc;

        //获取buff
        List<ADD_BUFFER> buffs = playerController.GetBuffs();
        UpdateBuffList(buffs);
    }

    /// <summary>
    /// 更新BUFF列表
    /// </summary>
    /// <param name="buffs">Buffs.</param>
    public void UpdateBuffList(List<ADD_BUFFER> buffs)
    {
        // Destroy is deferred to the end of the frame, so childCount and GetChild(i) stay stable
        // while this loop runs.
        for (int i = 0; i < buffContentListView.transform.childCount; i++)
        {
            Destroy(buffContentListView.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < buffs.Count; i++)
        {
            GameObject item = GameObject.Instantiate(buffItem);
            // Passing false keeps the template's local layout, so the item fits the scroll
            // content.
            item.transform.SetParent(buffContentListView.transform, false);
            item.SetActive(true);

            Image buffImg = item.transform.Find("buffImg").GetComponent<Image>();
            Text buffRoundTxt = item.transform.Find("buffRound/text").GetComponent<Text>();
            Text buffTxt = item.transform.Find("buffTxt").GetComponent<Text>();

            buffImg.sprite = Resources.Load<Sprite>(string.Format("pictures/BuffIcon/{0}", buffs[i].bufferID));
            // A negative round count is shown as "-"; for example, -1 gives "-" and 3 gives "3".
            buffRoundTxt.text = buffs[i].nNum < 0 ? "-" : buffs[i].nNum.ToString();
            buffTxt.text = buffDic[buffs[i].bufferID].desc;
        }
    }

    /// <summary>
    /// Linear search by config id; returns null if no entry matches.
    /// </summary>
    HeroListConfig.HeroConfigClass GetHeroAttrById(int id)
    {
        HeroListConfig.HeroConfigClass curr = null;
        for (int i = 0; i < heroJsonList.Count; i++)
        {
            if(id == heroJsonList[i].id)
            {
                curr = heroJsonList[i];
                break;
            }
        }
        return curr;
    }

    /// <summary>
    /// Both branches place the panel one width left of x = 0 and tween it to defaultMoveX over
    /// 0.2s, keeping the hide button disabled until the tween ends. When btnTrans sits right of
    /// zero, the game buttons are first told to hide and the slide waits 0.3s.
    /// </summary>
    void ShowAnim()
    {
        var btnRectTranform = btnTrans.GetComponent<RectTransform>();
        if (isAction)
        {
            return;
        }
        else
        {
            isAction = true;
        }
        hideBtn.enabled = false;
        if (btnRectTranform.anchoredPosition.x < 0)
        {
            var rectTransform = rootTransform.GetComponent<RectTransform>();
            rectTransform.anchoredPosition = new Vector3(-rectTransform.sizeDelta.x, 0, 0);
            rectTransform.DOAnchorPosX(defaultMoveX, 0.2f).OnComplete(() => {
                isAction = false;
                hideBtn.enabled = true;
            });
        }
        else
        {
            m_game.DispatchEvent(EventName.HIDE_GAMEBTNS, null);
            var rectTransform = rootTransform.GetComponent<RectTransform>();
            rectTransform.anchoredPosition = new Vector3(-rectTransform.sizeDelta.x, 0, 0);
            var sequence = DOTween.Sequence();
            sequence.AppendInterval(0.3f);
            var seq1 = rectTransform.DOAnchorPosX(defaultMoveX, 0.2f).OnComplete(() => {
                isAction = false;
                hideBtn.enabled = true;
            });
            sequence.Append(seq1);
        }
    }

    /// <summary>
    /// Slides the panel one width left of its resting x over 0.2s, then restores the game buttons
    /// and deactivates the panel.
    /// </summary>
    void HideAnim()
    {
        var rectTransform = rootTransform.GetComponent<RectTransform>();
        rectTransform.DOAnchorPosX(defaultMoveX - rectTransform.sizeDelta.x, 0.2f).OnComplete(()=>
        {
            m_game.DispatchEvent(EventName.SHOW_GAMEBTNS, null);
            gameObject.SetActive(false);
        });
    }

    public void Show(object data)
    {
        // The payload must be a boxed int user ID, or the cast throws InvalidCastException.
        int userId = (int)data;
        UpdateHeroAtrriUi(userId);
        ShowAnim();
        gameObject.SetActive(true);
    }

    public void Hide(object data)
    {
        HideAnim();
    }
}
