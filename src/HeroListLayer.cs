/*
 * Drives the lobby hero list panel: each configured hero gets a scroll-list row whose own camera
 * renders the hero model into a texture. Selecting a row fills a large rotatable preview, the stat
 * sliders, the skill info and the unlock or choose buttons. Awake loads the config, finds the UI,
 * builds the rows and hides the panel; the SHOW_HEROPANEL event then opens it. On first open the
 * panel asks the lobby for unlock data, and the reply merges server progress into the config list,
 * reorders it unlocked-first and rebuilds the rows. Buy, default-hero and ad-reward replies come
 * back as lobby events handled by the On...Result methods.
 */
using DG.Tweening;
using MainLogic;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HeroListLayer : LobbyEventUI
{
    MainLogic.MLLobby m_lobby;
    HeroFactory heroFactory;
    ScrollRect scroll;
    GameObject listContent;
    GameObject listItem;
    Camera heroCamera;
    RawImage rawImage;
    Text text_heroName;
    Text text_skillName;
    Text text_skill;
    Image img_skill;
    Slider hp_slider;
    Slider str_slider;
    Slider spd_slider;
    Text txt_hp;
    Text txt_str;
    Text txt_spd;
    Button close_btn;
    Button buy_btn;
    Button choose_btn;
    Button ads_btn;
    Button checkin_btn;
    Text unLockDesc_txt;
    Text adsprogress_txt;
    /// <summary>
    /// Index in heroJsonList of the highlighted row; -1 means none, which SetChooseItemBg uses to
    /// skip restoring an old row.
    /// </summary>
    int curChoosePos = -1;
    /// <summary>
    /// Id of the hero being viewed, sent with choose, buy and ad-reward requests; it can differ
    /// from the lobby's default hero.
    /// </summary>
    int chooseHeroId = 1;
    Image desc_img;
    Image lock_img;
    private GameObject choosing;
    private ManagerRes m_res;
    /// <summary>
    /// Skill icons keyed by the number parsed from each sprite's name, filled in Init and read by
    /// updateHeroAtri through skillid.
    /// </summary>
    Dictionary<int, Sprite> skillDic = new Dictionary<int, Sprite>();
    /// <summary>
    /// Working copy of the hero config; after the first unlock reply it holds unlocked heroes
    /// first, each group by ascending id, and row i of listContent shows entry i.
    /// </summary>
    List<HeroListConfig.HeroConfigClass> heroJsonList;
    /// <summary>
    /// Tracks the render texture handed to each row object so a rebuild can release the previous
    /// one.
    /// </summary>
    Dictionary<GameObject, RenderTexture> heroRenderTextures = new Dictionary<GameObject, RenderTexture>();
    /// <summary>
    /// Local pose of the hero model in the template row's camera, copied onto every row's model.
    /// </summary>
    Vector3 defaultHeroHeadLocalPos;
    Vector3 defaultHeroHeadLocalScale;
    Quaternion defaultHeroHeadLocalRotation;

    /// <summary>
    /// Local pose of the model under the big preview camera, reused whenever the preview hero is
    /// swapped.
    /// </summary>
    Vector3 defaultHeroLocalPos;
    Vector3 defaultHeroLocalScale;
    Quaternion defaultHeroLocalRotation;
    /// <summary>
    /// Height of one row, from the template's RectTransform; list offsets are a row index times
    /// this.
    /// </summary>
    float itemHeight;
    /// <summary>
    /// True until the first unlock reply is handled; decides whether show requests data and whether
    /// the list jumps or tweens to the selection.
    /// </summary>
    bool isFirstOpen = true;

    /// <summary>
    /// Row index of the last clicked hero whose getcondition is 2, so an ad-reward reply knows
    /// which entry's progress to advance; -1 until such a row is clicked.
    /// </summary>
    int adsHeroPos = -1;
    Transform listViewTran;
    Transform skillTrans;
    Transform attriTrans;
    /// <summary>
    /// Unlock descriptions indexed by a hero's getcondition; {0} receives the ad count, gold cost
    /// or check-in days chosen in changeHeroUi.
    /// </summary>
    string[] descArryEN = new string[] { "Unlock", "Unlock him from Chest.", "Unlock him by whating Ads video {0} times.", "Unlock her by {0} golds.", "Unlock him by check-in {0} days." };
    string[] descArryCN = new string[] { "Unlock", "开启宝箱可解锁.", "看{0}次视频广告可解锁.", "使用{0}金币购买.", "累计签到{0}天可解锁." };
    string[] descArry = new string[] { };


    /// <summary>
    /// InitData must run before Init, because Init ends with SetListData, which reads heroJsonList.
    /// </summary>
    private void Awake()
    {
        m_res = ManagerRes.getManager();
        InitData();
        Init();
        ListenEvent();
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void InitData()
    {
        m_lobby =  MainLogic.MLFramework.Lobby;
        if (AppConfig.language == AppConfig.Language.English)
        {
            descArry = descArryEN;
        }
        else
        {
            descArry = descArryCN;
        }
        heroJsonList = HeroListConfig.HeroConfigList();
    }

    void ListenEvent()
    {
        // The unlock reply rebuilds the list; obtaining a new hero only triggers a fresh unlock
        // request, so its result also arrives through OnUnlockHeroDataResult.
        ListenEvent("LC_USER_HERO_UNLOCK_DATA_ACK_P", OnUnlockHeroDataResult);
        ListenEvent("MC_USER_OBTAIN_HERO_P", OnNewHeroResult);
        ListenEvent("MC_USER_DEFAULT_HERO_SET_P", OnDefaultHeroResult);
        ListenEvent("MC_USER_BUY_HERO_ACK_P", OnBuyHeroResult);
        ListenEvent("MC_USER_GAIN_HERO_VIEW_ADS_ACK_P", OnGetHeroByAdsResult);
    }

    void OnUnlockHeroDataResult(object data)
    {
        USER_HERO_UNLOCK_DATA herodata = (USER_HERO_UNLOCK_DATA)data;
        List<HERO_UNLOCK_DATA> list = herodata.heroList;
        for (int i = 0; i < list.Count; i++)
        {
            print(list[i].bUnlock + "   id=" + list[i].nHeroID);
        }
        ResetHeroListByLock(list);
    }

    void OnNewHeroResult(object data)
    {
        m_lobby.ReqUnlockHeroData();
    }

    void OnDefaultHeroResult(object data)
    {
        User_Default_Hero_Set_Ack defaultHeroData = (User_Default_Hero_Set_Ack)data;
        if (defaultHeroData.bSuc)
        {

            PublicUI.Toast(LanguageConfig.StringOfLanguage.GetLanguageString("SetHeroSuccess"));
            int defaultHeroid = defaultHeroData.nHeroId;
            // Only the choose button and the choosing marker change here, compared against the id
            // in the reply rather than the lobby's stored default.
            choose_btn.gameObject.SetActive(chooseHeroId != defaultHeroid);
            choosing.SetActive(chooseHeroId == defaultHeroid);
            EffectAudio.PlaySwitchHeroAudio();
        }
    }

    void OnBuyHeroResult(object data)
    {
        User_Buy_Hero_Ack buyData = (User_Buy_Hero_Ack)data;
        if (buyData.bSuc)
        {
            PublicUI.Toast(LanguageConfig.StringOfLanguage.GetLanguageString("BuyHeroSuccess"));
        }
        else
        {
            PublicUI.Toast(LanguageConfig.StringOfLanguage.GetLanguageString("BuyHeroFailed"));
        }
    }
    /// <summary>
    /// Counts one ad view for the hero at adsHeroPos on success. The label is rewritten only while
    /// that hero is the selected row and still short of adstime: with adstime 5, progress going
    /// from 3 to 4 shows 4/5, while reaching 5 leaves the label unchanged.
    /// </summary>
    void OnGetHeroByAdsResult(object data)
    {
        User_View_Ads_Ack adsData = (User_View_Ads_Ack)data;
        if (adsData.bSuc)
        {
            if (adsHeroPos != -1)
            {
                heroJsonList[adsHeroPos].curProgress++;
                if (heroJsonList[adsHeroPos].curProgress < heroJsonList[adsHeroPos].adstime && adsHeroPos == curChoosePos)
                {
                    adsprogress_txt.text = heroJsonList[adsHeroPos].curProgress + "/" + heroJsonList[adsHeroPos].adstime;
                }
            }
        }
    }

    /// <summary>
    /// Copies progress and the unlock flag from the first server entry with the same id; heroes
    /// absent from the reply keep their current values. Then it reorders the list, rebuilds the
    /// rows and reselects.
    /// </summary>
    void ResetHeroListByLock(List<HERO_UNLOCK_DATA> unlockList)
    {
        for (int i = 0; i < heroJsonList.Count; i++)   // 赋值服务器进度
        {
            int heroId = heroJsonList[i].id;
            for (int j = 0; j < unlockList.Count; j++)
            {
                int id = unlockList[j].nHeroID;
                if (heroId == id)
                {
                    heroJsonList[i].curProgress = unlockList[j].nProgress;
                    heroJsonList[i].isUnlock = unlockList[j].bUnlock;
                    break;
                }
            }
        }
        List<HeroListConfig.HeroConfigClass> unlockedList = new List<HeroListConfig.HeroConfigClass>();  // 已解锁
        List<HeroListConfig.HeroConfigClass> lockedList = new List<HeroListConfig.HeroConfigClass>();  // 未解锁
        for (int i = 0; i < heroJsonList.Count; i++)
        {
            if (heroJsonList[i].isUnlock)
            {
                unlockedList.Add(heroJsonList[i]);
            }
            else
            {
                lockedList.Add(heroJsonList[i]);
            }
        }

        // Ids sort ascending inside each group, so unlocked {3,1} and locked {2} end up in the
        // order 1, 3, 2.
        unlockedList.Sort((x, y) => { return x.id.CompareTo(y.id); });
        lockedList.Sort((x, y) => { return x.id.CompareTo(y.id); });
        heroJsonList.Clear();
        // heroJsonList now refers to unlockedList; the list cleared above is the old one and is not used
        // again.
        heroJsonList = unlockedList;
        heroJsonList.AddRange(lockedList);
        SetListData();   // 填充数据

        // The first reply selects the lobby's default hero (id 0 read as 1); later replies keep
        // the hero being viewed, now at its new index.
        int pos = 0;
        if (isFirstOpen)
        {
            int defaultHeroID = m_lobby.LobbyData.master.defaultHeroID;
            defaultHeroID = defaultHeroID == 0 ? 1 : defaultHeroID;
            chooseHeroId = defaultHeroID;
            pos = getIndexByHeroId(defaultHeroID);
        }
        else
        {
            pos = getIndexByHeroId(chooseHeroId);
        }
        // curChoosePos is still the old index here, so SetChooseItemBg can restore that row's
        // sprite and updateHeroAtri's skip check compares against the previous selection. The
        // rows were just rebuilt, so the highlight and preview are always redrawn.
        SetChooseItemBg(pos, true);
        changeHeroUi(pos, true);
        updateHeroAtri(pos);
        curChoosePos = pos;

        if (isFirstOpen)
        {
            // Shifts the content up by pos rows, e.g. itemHeight 120 and pos 3 give y 360; first
            // open jumps there, later rebuilds tween over 0.2 s.
            listContent.transform.localPosition = new Vector3(0, itemHeight * pos, 0);
        }
        else
        {
            listContent.transform.DOLocalMoveY(itemHeight * pos, 0.2f);
        }
        isFirstOpen = false;
    }

    /// <summary>
    /// Linear search for the row showing heroId; returns 0 when no entry matches, so the first row
    /// gets selected.
    /// </summary>
    int getIndexByHeroId(int heroId)
    {
        int curPos = 0;
        for (int i = 0; i < heroJsonList.Count; i++)
        {
            int id = heroJsonList[i].id;
            if (heroId == id)
            {
                curPos = i;
                break;
            }
        }
        return curPos;
    }

    /// <summary>
    /// Finds every UI part by child path, so renaming any of these children breaks the lookup here.
    /// It also subscribes show, apart from the reply events in ListenEvent().
    /// </summary>
    void Init()
    {
        ListenEvent(EventName.SHOW_HEROPANEL, show);
        for (int i = 0; i < m_res.heroSkillIconList.Count; i++) // 填充技能字典
        {
            // Each icon sprite's name must parse as an integer and be unique, or Int32.Parse or
            // Dictionary.Add throws.
            skillDic.Add(Int32.Parse(m_res.heroSkillIconList[i].name), m_res.heroSkillIconList[i]);
        }
        close_btn = this.transform.Find("Button_close").GetComponent<Button>();
        close_btn.onClick.AddListener(() =>
        {
            Badge.SetBadgeFlag(Badge.BADGE_FLAG.BADGE_HERO, false);
            this.gameObject.SetActive(false);
        });
        heroFactory = this.transform.Find("HeroFactory").GetComponent<HeroFactory>();


        text_heroName = this.transform.Find("HeroBg/bg_name/Text_name").GetComponent<Text>();
        hp_slider = this.transform.Find("HeroAtri/Slider_life").GetComponent<Slider>();
        str_slider = this.transform.Find("HeroAtri/Slider_str").GetComponent<Slider>();
        spd_slider = this.transform.Find("HeroAtri/Slider_speed").GetComponent<Slider>();
        txt_hp = this.transform.Find("HeroAtri/Text_life").GetComponent<Text>();
        txt_str = this.transform.Find("HeroAtri/Text_str").GetComponent<Text>();
        txt_spd = this.transform.Find("HeroAtri/Text_speed").GetComponent<Text>();

        text_skillName = this.transform.Find("skill_bg/Text_name").GetComponent<Text>();
        text_skill = this.transform.Find("Text_desc").GetComponent<Text>();
        img_skill = this.transform.Find("skill_bg/Image_skill").GetComponent<Image>();
        buy_btn = this.transform.Find("ChooseUI/Button_buy").GetComponent<Button>();
        choosing = this.transform.Find("ChooseUI/Button_chooseing").gameObject;
        choose_btn = this.transform.Find("ChooseUI/Button_choose").GetComponent<Button>();
        ads_btn = this.transform.Find("ChooseUI/Button_adsprogress").GetComponent<Button>();
        desc_img = this.transform.Find("ChooseUI/Image_desc").GetComponent<Image>();
        lock_img = this.transform.Find("ChooseUI/Image_lock").GetComponent<Image>();
        unLockDesc_txt = this.transform.Find("ChooseUI/Image_desc/Text_desc").GetComponent<Text>();
        checkin_btn = this.transform.Find("ChooseUI/Image_progress").GetComponent<Button>();
        adsprogress_txt = this.transform.Find("ChooseUI/Button_adsprogress/Text_progress").GetComponent<Text>();

        heroCamera = this.transform.Find("HeroChageCamera").GetComponent<Camera>();
        rawImage = this.transform.Find("RawImage").GetComponent<RawImage>();
        scroll = this.transform.Find("ListView").transform.GetComponent<ScrollRect>();
        listContent = this.transform.Find("ListView/Viewport/Content").gameObject;
        listItem = this.transform.Find("ListItem").gameObject;
        // Model under the template row's camera; its local pose is captured below before any row
        // exists.
        GameObject heroCameraObj = listItem.transform.Find("Camera_hero").transform.GetChild(0).gameObject;
        itemHeight = listItem.transform.GetComponent<RectTransform>().sizeDelta.y;


        listViewTran = this.transform.Find("ListView");
        skillTrans = this.transform.Find("skill_bg");
        attriTrans = this.transform.Find("HeroAtri");

        choose_btn.onClick.AddListener(OnChooseClick);
        buy_btn.onClick.AddListener(OnBuyHeroClick);
        ads_btn.onClick.AddListener(OnViewAdsClick);
        checkin_btn.onClick.AddListener(() =>
        {
            DispatchEvent(EventName.SHOW_CHECKIN_PANEL, null);
        });



        // These poses must be read before SetListData runs, because every row model is placed with
        // them.
        defaultHeroHeadLocalPos = heroCameraObj.transform.localPosition;
        defaultHeroHeadLocalScale = heroCameraObj.transform.localScale;
        defaultHeroHeadLocalRotation = heroCameraObj.transform.localRotation;

        // The preview camera needs a child model when Awake runs; that model's pose becomes the
        // pose for every preview swap.
        defaultHeroLocalPos = heroCamera.transform.GetChild(0).transform.localPosition;
        defaultHeroLocalScale = heroCamera.transform.GetChild(0).transform.localScale;
        defaultHeroLocalRotation = heroCamera.transform.GetChild(0).transform.localRotation;

        // Builds rows in config order; the first unlock reply rebuilds them sorted.
        SetListData();
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reuses row i when listContent already has it and otherwise clones the template, then
    /// refreshes its name, texture, model, sprite and click handler.
    /// </summary>
    void SetListData()
    {
        for (int i = 0; i < heroJsonList.Count; i++)
        {

            GameObject itemObj = null;
            if (i + 1 > listContent.transform.childCount)
            {
                itemObj = GameObject.Instantiate(listItem);
                itemObj.transform.SetParent(listContent.transform, false);
            }
            else
            {
                itemObj = listContent.transform.GetChild(i).gameObject;
            }
            Text itemName = itemObj.transform.Find("Text_name").GetComponent<Text>();
            itemName.text = heroJsonList[i].name;

            // Each call gives every row a new 300x300 render texture for its own preview camera,
            // and releases the one it replaces.
            RenderTexture renderTexture = new RenderTexture(300, 300, 1);  //渲染texture
            RenderTexture oldRenderTexture;
            if (heroRenderTextures.TryGetValue(itemObj, out oldRenderTexture) && oldRenderTexture != null)
            {
                oldRenderTexture.Release();
                GameObject.Destroy(oldRenderTexture);
            }
            heroRenderTextures[itemObj] = renderTexture;
            RawImage itemRawImg = itemObj.transform.Find("RawImage").GetComponent<RawImage>();
            itemRawImg.texture = renderTexture;
            Camera itemCam = itemObj.transform.Find("Camera_hero").GetComponent<Camera>();
            itemCam.targetTexture = renderTexture;

            // Replaces the row's previous model with a fresh instance of this entry's hero.
            if (itemCam.transform.GetChild(0) != null)
            {
                Destroy(itemCam.transform.GetChild(0).gameObject);
            }
            GameObject itemHero = GameObject.Instantiate(heroFactory.GetHeroByID(heroJsonList[i].id));
            itemHero.transform.SetParent(itemCam.transform, false);
            itemHero.transform.localPosition = defaultHeroHeadLocalPos;
            itemHero.transform.localRotation = defaultHeroHeadLocalRotation;
            itemHero.transform.localScale = defaultHeroHeadLocalScale;
            itemObj.GetComponent<RTController>().ResetCount();

            Image chooseBgImg = itemObj.transform.Find("choose_bg").GetComponent<Image>();
            // Sprite index 0 is unlocked and 2 is locked when not selected; SetChooseItemBg uses 1
            // and 3 for the selected versions.
            chooseBgImg.sprite = m_res.heroChooseBgList[heroJsonList[i].isUnlock ? 0 : 2];
            // Copies i so each click handler keeps its own row index instead of sharing the loop
            // variable.
            int index = i;
            // Rows are reused across rebuilds, so old handlers are cleared first; otherwise one
            // click would also run every earlier handler.
            itemObj.transform.Find("choose_bg").GetComponent<Button>().onClick.RemoveAllListeners();
            itemObj.transform.Find("choose_bg").GetComponent<Button>().onClick.AddListener(() =>
            {
                    // Highlight, preview and stats update before curChoosePos moves, because each
                    // compares the new index with curChoosePos to skip redundant work.
                    chooseHeroId = heroJsonList[index].id;
                    SetChooseItemBg(index);
                    changeHeroUi(index);
                    updateHeroAtri(index);
                    curChoosePos = index;
                    EffectAudio.PlayClickAudio();
                    if (heroJsonList[index].getcondition == 2)   // ads 解锁
                    {
                        adsHeroPos = index;
                    }
            });

        }
    }

    /// <summary>
    /// Skips the request when the viewed hero is already the default (id 0 counted as 1); otherwise
    /// the result arrives in OnDefaultHeroResult.
    /// </summary>
    void OnChooseClick() // 选择英雄
    {
        int defaultHeroID = m_lobby.LobbyData.master.defaultHeroID;
        defaultHeroID = defaultHeroID == 0 ? 1 : defaultHeroID;
        if (defaultHeroID == chooseHeroId)
        {
            return;
        }
        m_lobby.ReqSetDefaultHero(chooseHeroId);
    }

    void OnBuyHeroClick()
    {
        // Only sends the request; the reply is handled by OnBuyHeroResult, which shows a toast.
        m_lobby.ReqBuyHero(chooseHeroId);
    }


    #region 视频广告
    /// <summary>
    /// The reward is claimed only through the listener's OnReward callback, which requests an ad
    /// unlock for whichever hero is being viewed at that moment.
    /// </summary>
    void OnViewAdsClick()
    {
        UpArpuCallbackListener listener = new UpArpuCallbackListener();
        listener.OnReward += OnReward;
        AdsTools.Instance.PlayVideo(listener);
    }

    protected void OnReward()
    {
        m_lobby.ReqGetHeroByAds(chooseHeroId);
    }
    #endregion


    /// <summary>
    /// A null isNeedUpdate skips when index is already selected; any non-null value forces a
    /// redraw, as after list rebuilds and when the panel reopens.
    /// </summary>
    void changeHeroUi(int index, bool? isNeedUpdate = null)
    {
        if (curChoosePos == index && isNeedUpdate == null)
        {
            return;
        }

        int defaultHeroID = m_lobby.LobbyData.master.defaultHeroID;
        defaultHeroID = defaultHeroID == 0 ? 1 : defaultHeroID;
        if (heroCamera.transform.childCount > 0)
        {
            // Keeps one preview model under the camera: the old one is destroyed before the new
            // instance is parented.
            Destroy(heroCamera.transform.GetChild(0).gameObject);
        }
        GameObject heroObj = GameObject.Instantiate(heroFactory.GetHeroByID(heroJsonList[index].id));
        heroObj.transform.SetParent(heroCamera.transform, false); ;
        heroObj.transform.localPosition = defaultHeroLocalPos;
        heroObj.transform.localRotation = defaultHeroLocalRotation;
        heroObj.transform.localScale = defaultHeroLocalScale;
        // The preview's DragRotation target and its m_horizontal flag follow the shown hero and
        // its unlock state.
        rawImage.transform.GetComponent<DragRotation>().m_rotateObject = heroObj;
        text_heroName.text = heroJsonList[index].name;

        int getcondition = heroJsonList[index].getcondition;
        bool isUnlock = heroJsonList[index].isUnlock;
        rawImage.transform.GetComponent<DragRotation>().m_horizontal = isUnlock;


        // A locked hero shows at most one of buy, check-in or ads, matching getcondition 3, 4 or
        // 2; an unlocked hero shows choose or the choosing marker, depending on whether it is the
        // default.
        buy_btn.gameObject.SetActive(getcondition == 3 && !isUnlock);
        checkin_btn.gameObject.SetActive(getcondition == 4 && !isUnlock);
        choose_btn.gameObject.SetActive(isUnlock && chooseHeroId != defaultHeroID);
        choosing.SetActive(isUnlock && chooseHeroId == defaultHeroID);
        ads_btn.gameObject.SetActive(getcondition == 2 && !isUnlock);
        desc_img.gameObject.SetActive(!isUnlock);
        lock_img.gameObject.SetActive(!isUnlock);
        // For conditions other than 2, 3 or 4, num stays 0, so the progress label reads like 3/0
        // and the description receives 0.
        int num = 0;
        switch (getcondition)
        {
            case 2: // ads
                num = heroJsonList[index].adstime;
                break;
            case 3: // 金币
                num = heroJsonList[index].costgold;
                break;
            case 4: // 签到天数
                num = heroJsonList[index].checkin;
                break;
        }
        adsprogress_txt.text = heroJsonList[index].curProgress + "/" + num;
        // E.g. getcondition 3 with costgold 500 gives the English text "Unlock her by 500 golds.";
        // getcondition must be a valid index into descArry.
        unLockDesc_txt.text = string.Format(descArry[getcondition], num);

    }

    /// <summary>
    /// Skips when index is already selected, so callers must update curChoosePos only after calling
    /// it.
    /// </summary>
    void updateHeroAtri(int index)
    {
        if (curChoosePos == index)
        {
            return;
        }

        txt_hp.text = heroJsonList[index].attribute.hp.ToString();
        txt_str.text = heroJsonList[index].attribute.power.ToString();
        txt_spd.text = heroJsonList[index].attribute.speed.ToString();
        // Sliders reset to 0 and tween over 0.3 s to the stat divided by its scale: hp by 2500,
        // power and speed by 150; e.g. hp 1250 gives 0.5.
        hp_slider.value = 0;
        str_slider.value = 0;
        spd_slider.value = 0;
        hp_slider.DOValue(heroJsonList[index].attribute.hp / 2500.0f, 0.3f);
        str_slider.DOValue(heroJsonList[index].attribute.power / 150.0f, 0.3f);
        spd_slider.DOValue(heroJsonList[index].attribute.speed / 150.0f, 0.3f);

        text_skillName.text = heroJsonList[index].skillname;
        text_skill.text = heroJsonList[index].skilldesc;
        // The indexer throws if skillid has no icon in skillDic.
        img_skill.sprite = skillDic[heroJsonList[index].skillid];
    }

    /// <summary>
    /// Puts the row at curChoosePos back to its plain sprite and gives row pos its selected sprite;
    /// a null isNeedUpdate skips when pos is already selected.
    /// </summary>
    void SetChooseItemBg(int pos, bool? isNeedUpdate = null)
    {
        if (curChoosePos == pos && isNeedUpdate == null)
        {
            return;
        }
        if (curChoosePos != -1)
        {
            Image curImg = listContent.transform.GetChild(curChoosePos).transform.Find("choose_bg").GetComponent<Image>();
            curImg.sprite = m_res.heroChooseBgList[heroJsonList[curChoosePos].isUnlock ? 0 : 2];
        }
        if (listContent.transform.childCount > 0 && pos >= 0)
        {
            Image posImg = listContent.transform.GetChild(pos).transform.Find("choose_bg").GetComponent<Image>();
            posImg.sprite = m_res.heroChooseBgList[heroJsonList[pos].isUnlock ? 1 : 3];
        }

    }

    /// <summary>
    /// Slides the list in from 500 units left over 0.3 s, with y and z set to 0; the three fades
    /// are joined to the 0.2 s interval, so they start together as the slide ends and last 0.3 s.
    /// </summary>
    void ShowAnim()
    {
        Sequence seq = DOTween.Sequence();
        float originalX = listViewTran.localPosition.x;
        listViewTran.localPosition = new Vector3(originalX - 500, 0, 0);
        skillTrans.GetComponent<CanvasGroup>().alpha = 0;
        attriTrans.GetComponent<CanvasGroup>().alpha = 0;
        text_skill.GetComponent<CanvasGroup>().alpha = 0;
        Tween tran1 = listViewTran.DOLocalMoveX(originalX, 0.3f);
        Tween tran2 = skillTrans.GetComponent<CanvasGroup>().DOFade(1, 0.3f);
        Tween tran3 = attriTrans.GetComponent<CanvasGroup>().DOFade(1, 0.3f);
        Tween tran4 = text_skill.GetComponent<CanvasGroup>().DOFade(1, 0.3f);
        seq.Append(tran1);
        seq.AppendInterval(0.2f);
        seq.Join(tran2);
        seq.Join(tran3);
        seq.Join(tran4);
    }

    /// <summary>
    /// First open only requests unlock data, and selection and scroll are set when the reply
    /// arrives. Later opens reselect the default hero and jump the list to it without a server
    /// round trip.
    /// </summary>
    void show(object obj)
    {
        if (isFirstOpen)
        {
            m_lobby.ReqUnlockHeroData();
            print("第一次打开");
        }
        else
        {
            int defaultHeroID = m_lobby.LobbyData.master.defaultHeroID;
            defaultHeroID = defaultHeroID == 0 ? 1 : defaultHeroID;
            chooseHeroId = defaultHeroID;
            int defaultHeroIndex = getIndexByHeroId(defaultHeroID);
            SetChooseItemBg(defaultHeroIndex, true);
            changeHeroUi(defaultHeroIndex, true);
            updateHeroAtri(defaultHeroIndex);
            curChoosePos = defaultHeroIndex;
            // 列表to相关位置
            listContent.transform.localPosition = new Vector3(0, itemHeight * defaultHeroIndex, 0);
        }

        this.gameObject.SetActive(true);
        ShowAnim();

    }
}
