/*
 * Drives the main lobby screen: it shows the player's stats, a rendered default hero model and a
 * medal treasure-box progress bar, and turns button clicks into lobby requests or panel-show
 * events. Awake caches the MLLobby, looks up every UI node once in InitUI and then subscribes to
 * server messages, so InitUI must run before any handler that uses the cached fields. Server
 * messages for nickname, icon, hero, medal and gold changes all end in RefreshMasterInfo,
 * RefreshMedal or SetDefaultHero, which re-read the player data and redraw. Pending rewards are
 * taken from the lobby by CheckAwards and played later as flying gold and medal animations built
 * from DOTween sequences.
 */
using DG.Tweening;
using LanguageConfig;
using MainLogic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class LobbyLayer : LobbyEventUI
{
    private Transform m_masterInfo;
    private Transform m_rightButtons;
    private Transform m_treasureBoxes;
    private Button m_btnBattle;
    private MLLobby m_lobby;
    private Button m_btnHero;
    private Button m_btnTraining;
    private Button m_btnSpells;
    private Button m_btnCheckin;

    private HeroFactory heroFactory;
    private Camera heroCamera;
    private RawImage rawImage;
    private Vector3 defaultHeroLocalPos;
    private Vector3 defaultHeroLocalScale;
    private Quaternion defaultHeroLocalRotation;

    /// <summary>
    /// Rewards taken from the lobby by CheckAwards and kept until DoAwardsAnim plays them, because
    /// the lobby's own copy is cleared right away.
    /// </summary>
    private LobbyAward.AwardData m_goldAward;
    private LobbyAward.AwardData m_medalAward;
    /// <summary>
    /// Medals needed for one treasure box; it also caps the progress text and slider.
    /// </summary>
    static private int MAX_MEDAL = 30;

    void Start()
    {
    }

    void Update()
    {
    }

    void Awake()
    {
        // The lobby must be cached first, because InitUI's button callbacks and every event
        // handler read m_lobby.
        m_lobby = MLFramework.Lobby;

        AdsTools.Instance.InitSDK();

        InitUI();
        ListenEvent();
    }

    private void ListenEvent()
    {
        ListenEvent("GC_MATCH_CANCEL_ENROLL_ACK_P", OnEnrollCanceled);
        ListenEvent("MC_USER_NICKNAME_UPDATE_P", (obj) => { RefreshMasterInfo(); });
        ListenEvent("MC_USER_ICON_UPDATE_P", (obj) => { RefreshMasterInfo(); });
        ListenEvent("MC_USER_DEFAULT_HERO_SET_P", (obj) => { SetDefaultHero(); });
        ListenEvent("MC_USER_GAME_MEDAL_P", OnMedalChanged);
        ListenEvent("MC_USER_GAME_GOLD_AWARD_P", (obj) => { RefreshMasterInfo(); });
    }

    private void InitUI()
    {
        m_masterInfo = transform.Find("MasterInfo");
        m_rightButtons = transform.Find("RightButtons");
        m_treasureBoxes = transform.Find("TreasureBoxes");

        // The three hero-view nodes work together: the camera renders the hero model into the
        // RawImage, and HeroFactory supplies prefabs by hero id.
        heroFactory = transform.Find("HeroFactory").GetComponent<HeroFactory>();
        rawImage = transform.Find("Hero").GetComponent<RawImage>();
        heroCamera = transform.Find("HeroCamera").GetComponent<Camera>();
        // The placement of the hero model present in the scene at start-up is saved here and
        // reused by SetDefaultHero, so it must be read before that model is ever destroyed.
        defaultHeroLocalPos = heroCamera.transform.GetChild(0).GetChild(0).transform.localPosition;
        defaultHeroLocalScale = heroCamera.transform.GetChild(0).GetChild(0).transform.localScale;
        defaultHeroLocalRotation = heroCamera.transform.GetChild(0).GetChild(0).transform.localRotation;

        m_btnBattle = transform.Find("Button_battle").GetComponent<Button>();
        m_btnBattle.onClick.AddListener(OnBtnBattle);

        m_btnHero = transform.Find("RightButtons/Button_champions").GetComponent<Button>();
        m_btnHero.onClick.AddListener(OnHeroClick);

        m_btnTraining = transform.Find("RightButtons/Button_training").GetComponent<Button>();
        m_btnTraining.onClick.AddListener(OnBtnTraining);

        m_btnSpells = transform.Find("RightButtons/Button_spells").GetComponent<Button>();
        m_btnSpells.onClick.AddListener(OnBtnSpells);

        m_btnCheckin = transform.Find("RightButtons/Button_checkIn").GetComponent<Button>();
        m_btnCheckin.onClick.AddListener(OnBtnCheckin);

        var btnNotice = transform.Find("RightButtons/Button_news").GetComponent<Button>();
        btnNotice.onClick.AddListener(
            () => { this.DispatchEvent(EventName.SHOW_NOTICE_PANEL, m_lobby.LobbyData.systemNotice.content); }
        );

        var btnMasterInfo = transform.Find("MasterInfo/AvatarBG").GetComponent<Button>();
        btnMasterInfo.onClick.AddListener(
            () => {
                // 请求Master数据
                m_lobby.ReqStatisticsData();
                // 显示玩家信息面板
                this.DispatchEvent(EventName.SHOW_USER_INFO_PANEL, null);
            }
        );

        // The medal tip stays hidden until OnBoxClicked finds too few medals.
        GameObject goMedalTips = transform.Find("TreasureBox/Tips").gameObject;
        goMedalTips.SetActive(false);

        var btnTreasureBox = transform.Find("TreasureBox/Button").GetComponent<Button>();
        btnTreasureBox.onClick.AddListener(OnBoxClicked);
        var btnSetting = transform.Find("RightButtons/Button_setting").GetComponent<Button>();
        btnSetting.onClick.AddListener(
            () => { this.DispatchEvent(EventName.SHOW_SETTING_PANEL, null); }
        );
    }

    private void OnHeroClick()
    {
        DispatchEvent(EventName.SHOW_HEROPANEL, null);
    }

    private void OnBtnTraining()
    {
        m_lobby.ReqEnterTraining();
    }

    private void OnBtnBattle()
    {
        // 检查练习是否完成
        if (m_lobby.LobbyData.master.isPractiseDone)
        {
            // 免打扰模式
            m_btnBattle.enabled = false;
            var seq = DOTween.Sequence();
            seq.AppendInterval(3.0f);
            seq.AppendCallback(() => { m_btnBattle.enabled = true; });
            m_lobby.ReqEnrollMatch();
        }
        else
        {
            SceneLoader.LoadScene("Battle");
        }
    }

    private void OnBtnSpells()
    {
        this.DispatchEvent(EventName.SHOW_SPELLS_PANEL, null);
    }

    private void OnBtnCheckin()
    {
        this.DispatchEvent(EventName.SHOW_CHECKIN_PANEL, null);
    }

    private void OnBoxClicked()
    {
        // The tip is hidden first so each click starts clean; it is shown again below only when
        // the box can't be opened.
        GameObject goMedalTips = transform.Find("TreasureBox/Tips").gameObject;
        goMedalTips.SetActive(false);
        Master master = m_lobby.LobbyData.master;
        // For example, with 30 or more medals the box-open request is sent, while with 29 the
        // localized tip appears and a full-screen hide event is sent with the tip object.
        if (master.medal >= MAX_MEDAL)
        {
            m_lobby.ReqOpenBox();
        }
        else
        {
            goMedalTips.SetActive(true);
            // 此处为精准控制文本适合父节点，中文时为false，否则为true
            goMedalTips.GetComponentInChildren<Text>().resizeTextForBestFit = AppConfig.language == AppConfig.Language.Chinese ? false : true;
            goMedalTips.GetComponentInChildren<Text>().text = StringOfLanguage.GetLanguageString("MedalLackTip");
            this.DispatchEvent(EventName.SHOW_FULLSCREEN_HIDE, goMedalTips);
        }
    }

    private void SetDefaultHero()
    {
        // An id of 0 falls back to hero 1, so a player without a chosen hero still sees a model.
        int heroId = m_lobby.LobbyData.master.defaultHeroID;
        heroId = heroId == 0 ? 1 : heroId;

        // Object.Destroy takes effect only at the end of the frame, so childCount stays the same
        // during this loop and every old model is removed.
        for (int i = 0; i < heroCamera.transform.GetChild(0).childCount; i++)
        {
            UnityEngine.Object.Destroy(heroCamera.transform.GetChild(0).GetChild(i).gameObject);
        }

        // The new model takes the saved position, scale and rotation, then becomes the object that
        // the RawImage's DragRotation turns.
        GameObject go = MonoBehaviour.Instantiate(heroFactory.GetHeroByID(heroId));
        go.transform.SetParent(heroCamera.transform.GetChild(0).transform, false);
        go.transform.localPosition = defaultHeroLocalPos;
        go.transform.localScale = defaultHeroLocalScale;
        go.transform.localRotation = defaultHeroLocalRotation;
        rawImage.transform.GetComponent<DragRotation>().m_rotateObject = go;
    }

    /// <summary>
    /// Redraws every player field from the lobby data on each call, and also refreshes the medal
    /// box and rebuilds the hero model.
    /// </summary>
    public void RefreshMasterInfo()
    {
        Master master = m_lobby.LobbyData.master;
        Text name = m_masterInfo.Find("Nickname").GetComponent<Text>();
        name.text = master.name;
        Text level = m_masterInfo.Find("Level").GetComponent<Text>();
        level.text = string.Format("L{0}", master.level);
        Text gold = transform.Find("Gold").GetComponent<Text>();
        gold.text = Convert.ToString(master.gold);
        Slider experience = m_masterInfo.Find("Experience").GetComponent<Slider>();
        experience.maxValue = master.maxExp;
        experience.value = master.exp;
        Text expNum = m_masterInfo.Find("Experience/Text").GetComponent<Text>();
        expNum.text = string.Format("{0}/{1}", master.exp, master.maxExp);
        Image masterHead = m_masterInfo.Find("AvatarBG/Image").GetComponent<Image>();
        masterHead.sprite = Resources.Load<Sprite>(string.Format("pictures/Avatars/{0}", master.icon));

        RefreshMedal(master.medal);
        SetDefaultHero();
    }

    public void RefreshMedal(int medal)
    {
        // The bar and text are capped at MAX_MEDAL, but the box count uses the raw total: for 65
        // medals the text reads 30/30 and boxCount is 65/30 = 2, so the badge shows 2 and the box
        // shakes. For 29 medals boxCount is 0, the badge is hidden and the box goes back to its
        // Wait state.
        int progress = Math.Min(MAX_MEDAL, medal);
        Text textMedal = transform.Find("TreasureBox/Progress").GetComponent<Text>();
        textMedal.text = string.Format("{0}/{1}", progress, MAX_MEDAL);
        Slider sliderMedal = transform.Find("TreasureBox/Slider").GetComponent<Slider>();
        sliderMedal.maxValue = MAX_MEDAL;
        sliderMedal.value = progress;

        // 检查是否达到宝箱领取数量
        int boxCount = medal / MAX_MEDAL;
        var spot = transform.Find("TreasureBox/Spot");
        spot.gameObject.SetActive(boxCount > 0);
        Text spotText = spot.GetComponentInChildren<Text>(true);
        spotText.text = Convert.ToString(boxCount);

        var boxImg = transform.Find("TreasureBox/Button");
        var anim = boxImg.GetComponent<Animator>();
        if (boxCount > 0)
            anim.Play("BoxShake");
        else
        {
            anim.Play("Wait");
            anim.GetComponent<RectTransform>().rotation = new Quaternion(0, 0, 0, 0);
        }
    }

    #region  network message
    public void OnEnrollCanceled(object data)
    {
        // The payload is cast straight to the cancel-result type, so this handler only fits the
        // GC_MATCH_CANCEL_ENROLL_ACK_P message it is registered for.
        Match_Cancel_Enroll_Result result = (Match_Cancel_Enroll_Result)data;
        if (result.bResult)
        {
            m_btnBattle.enabled = true;
        }
    }

    public void OnMedalChanged(object obj)
    {
        USER_GAME_MEDAL info = (USER_GAME_MEDAL)(obj);
        RefreshMedal(info.nMedal);
    }
    /// <summary>
    /// 勋章获得动画
    /// </summary>
    /// <param name="gained">获得的勋章数量</param>
    /// <param name="final">最终的勋章数量</param>
    private void PlayMedalGainedAnim(int gained, int final)
    {
        // Each copy of the box's medal icon flies to this same icon, which pulses as each copy
        // arrives.
        Transform destMedal = transform.Find("TreasureBox/Medal");

        m_btnBattle.transform.Find("MedalApear").gameObject.SetActive(true);

        Vector3 destPoint = destMedal.position;
        Text textMedal = transform.Find("TreasureBox/Progress").GetComponent<Text>();
        // The display starts from the total before the reward and counts up one medal per arrival.
        // For example, final 12 and gained 3 show 9/30, then 10, 11 and 12.
        int currMedal = final - gained;
        textMedal.text = string.Format("{0}/{1}", Math.Min(currMedal, MAX_MEDAL), MAX_MEDAL);
        Slider sliderMedal = transform.Find("TreasureBox/Slider").GetComponent<Slider>();

        Vector2 debrisBorn = new Vector2(198.9f, 59.7f);

        Button button = transform.Find("TreasureBox/Button").GetComponent<Button>();
        // The box button stays locked while medals are flying, and the last medal's completion
        // unlocks it. With nothing gained it stays usable.
        button.interactable = gained <= 0;
        for (int i = 0; i < gained; i++)
        {
            GameObject medal = Instantiate(destMedal.gameObject);
            RectTransform medalRT = medal.GetComponent<RectTransform>();
            Image medalImg = medal.GetComponent<Image>();
            medal.transform.SetParent(m_btnBattle.transform, false);
            // The extra Canvas with override sorting draws each flying medal above the sibling UI.
            var canvas = medal.AddComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = 2;
            medalRT.anchoredPosition = debrisBorn;
            var seq = DOTween.Sequence();
            // The start delay is staggered by 0.02 s per medal, so the medals leave one after
            // another instead of all at once.
            seq.AppendInterval(i * 0.02f + 0.3f);
            //随机生成出生圆上的点坐标，出生点偏移 替换掉原来的随机数条件
            float minRadius = 30;       //半径
            float maxRadius = 100f;     //弧度

            float scatterAngle = UnityEngine.Random.Range(0f, 360f);
            // Each medal first jumps 30 to 100 units away from the spawn point over 0.1 s, then
            // waits gained × 0.02 s before it flies.
            float scatterRadius = UnityEngine.Random.Range(minRadius, maxRadius);
            Vector2 birthRandomOffset = new Vector2(scatterRadius * (float)Math.Cos(scatterAngle), scatterRadius * (float)Math.Sin(scatterAngle));
            seq.Append(medalImg.rectTransform.DOAnchorPos(debrisBorn + birthRandomOffset, 0.1f, false));
            seq.AppendInterval(gained * 0.02f);
            Vector3[] path = new Vector3[2];
            // The midpoint is taken from the spawn position when the sequence is built, not from
            // the scattered point, and it gets a small random shift so each curve differs a
            // little.
            Vector3 mid = (medal.transform.position + destPoint) / 2;
            mid += new Vector3(UnityEngine.Random.Range(-5.0f, 5.0f), UnityEngine.Random.Range(-5.0f, 5.0f), 0.0f);
            path[0] = mid;
            path[1] = destPoint;
            seq.Append(medal.transform.DOPath(path, 1.0f, PathType.CatmullRom, PathMode.TopDown2D, 10));
            seq.AppendCallback(() =>
            {
                // 更新界面
                UnityEngine.Object.Destroy(medal);
                destMedal.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            });
            seq.Append(destMedal.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.05f));
            seq.Append(destMedal.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.05f));
            int index = i;
            seq.OnComplete(() =>
            {
                // currMedal is one variable shared by all the closures, so each completion adds
                // one to the same running count, capped at MAX_MEDAL.
                currMedal = Math.Min(++currMedal, MAX_MEDAL);
                RefreshMedal(currMedal);
                m_btnBattle.transform.Find("MedalApear").gameObject.SetActive(false);

                // index holds a copy of i for the closure; without it every closure would see the
                // loop's final value.
                if (index == gained - 1) button.interactable = true;
            });
        }
    }

    /// <summary>
    /// 金币获得动画
    /// </summary>
    /// <param name="award">获得的金币奖励</param>
    private void PlayGoldGainAnim(LobbyAward.AwardData award)
    {
        int gained = award.gained;
        long final = award.final;
        LobbyAward.AwardType type = award.type;
        Transform particleRoot = null;
        Vector2 debrisBorn = new Vector2();
        // The reward type picks the node the coins burst from. Only the battle origin sets a spawn
        // offset; the others spawn at the root's anchored origin. An unknown type finds no root
        // and returns without any animation.
        switch (type)
        {
            case LobbyAward.AwardType.Gold_Battle:
                particleRoot = transform.Find("Button_battle");
                debrisBorn = new Vector2(201.0f, 58.0f);
                break;
            case LobbyAward.AwardType.Gold_CheckIn:
                particleRoot = transform.Find("RightButtons/Button_checkIn");
                break;
            case LobbyAward.AwardType.Gold_Treasures:
                particleRoot = transform.Find("TreasureBox");
                break;
            default:
                break;
        }
        if (particleRoot == null)
        {
            return;
        }
        GameObject particle = particleRoot.Find("MedalApear").gameObject;
        particle.SetActive(true);
        EffectAudio.PlayBornGoldAudio();

        Transform dest = transform.Find("GoldBg/GoldIcon");
        Text textGold = transform.Find("Gold").GetComponent<Text>();
        // The gold text first shows the amount before the reward, and the coin arrivals count it
        // up to final.
        long currGold = final - gained;
        textGold.text = Convert.ToString(currGold);

        // The coin count grows with the reward but is capped at 20. For example, 50 gold gives
        // (50+9)/5 = 11 coins, 200 gold gives 41 capped to 20, and 0 gold still gives 1 coin.
        int step = Math.Min((gained + 9) / 5, 20);
        for (int i = 0; i < step; ++i)
        {
            GameObject gold = Instantiate(dest.gameObject);
            gold.transform.SetParent(particleRoot, false);
            RectTransform goldRT = gold.GetComponent<RectTransform>();
            goldRT.anchoredPosition = debrisBorn;
            var canvas = gold.AddComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = 2;
            var seq = DOTween.Sequence();
            seq.AppendInterval(i * 0.02f + 0.3f);
            //随机生成出生圆上的点坐标，出生点偏移 替换掉原来的随机数条件
            float minRadius = 30;       //半径
            float maxRadius = 100f;     //弧度

            float scatterAngle = UnityEngine.Random.Range(0f, 360f);
            float scatterRadius = UnityEngine.Random.Range(minRadius, maxRadius);
            Vector2 birthRandomOffset = new Vector2(scatterRadius * (float)Math.Cos(scatterAngle), scatterRadius * (float)Math.Sin(scatterAngle));
            seq.Append(goldRT.DOAnchorPos(debrisBorn + birthRandomOffset, 0.1f, false));
            seq.AppendInterval(step * 0.02f);
            //将金币进行飞行
            //下面这段代码是给金币设置路径点
            Vector3[] path = new Vector3[2];
            Vector3 mid = (gold.transform.position + dest.position) / 2;
            mid += new Vector3(UnityEngine.Random.Range(-5.0f, 5.0f),
                UnityEngine.Random.Range(-5.0f, 5.0f), 0.0f);
            path[0] = mid;
            path[1] = dest.position;
            seq.Append(gold.transform.DOPath(path, 1.0f, PathType.CatmullRom, PathMode.TopDown2D, 10));
            seq.AppendCallback(() =>
            {
                UnityEngine.Object.Destroy(gold);
                dest.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            });
            seq.Append(dest.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.05f));
            seq.Append(dest.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.05f));
            int index = i;
            seq.OnComplete(() =>
            {
                // Each arrival adds gained/step + 1, and any overshoot is clamped to final. For 50
                // gold over 11 coins that is 5 per coin, so the text reaches final on the last
                // arrivals.
                currGold += gained / step + 1;
                if (currGold > final || index == step)
                {
                    currGold = final;
                }
                textGold.text = Convert.ToString(currGold);
                particle.SetActive(false);
                EffectAudio.PlayGetGoldAudio();
            });
        }
    }

    public void CheckAwards()
    {
        bool bHaveAward = false;
        // Both rewards are copied before ClearAwards empties the lobby's copy, so neither is lost
        // or played twice.
        if (m_lobby.award.gold != null)
        {
            m_goldAward = m_lobby.award.gold;
            bHaveAward = true;
        }
        if (m_lobby.award.medal != null)
        {
            m_medalAward = m_lobby.award.medal;
            bHaveAward = true;
        }
        m_lobby.award.ClearAwards();
        // Invoke finds the method by its string name, so renaming DoAwardsAnim would silently stop
        // the animations. The 0.5 s delay lets the lobby appear first.
        if (bHaveAward) Invoke("DoAwardsAnim", 0.5f);
    }

    private void DoAwardsAnim()
    {
        // Each field is nulled after use, so a second call plays nothing until CheckAwards stores
        // new rewards.
        if (m_goldAward != null)
        {
            PlayGoldGainAnim(m_goldAward);
            m_goldAward = null;
        }
        if (m_medalAward != null)
        {
            PlayMedalGainedAnim(m_medalAward.gained, (int)m_medalAward.final);
            m_medalAward = null;
        }
    }
    #endregion
}
