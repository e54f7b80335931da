/*
 * Drives the lobby's daily check-in panel, with one slot for each entry of the check-in table.
 * Awake loads that table and subscribes to server messages. The show event either requests the
 * sign-in state or redraws from the cached state. The state reply fills nDay and isFirstWeek and
 * redraws every slot. Both the collect and rewarded-ad buttons send a check-in request, and a
 * success reply asks for the state again so the panel redraws through the same path. Hero rewards
 * are shown by cloning the HeadItem template into a slot and rendering a hero model into a
 * per-slot RenderTexture.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MainLogic;

public class CheckinLayer : LobbyEventUI
{
    private MLLobby m_lobby;
    private Button btn_collect;
    private Button btn_ads;

    /// <summary>
    /// Supplies the hero prefab for an id; SetHeroHead clones it under each slot's camera.
    /// </summary>
    private HeroFactory heroFactory;

    private GameObject checkinRoot;
    /// <summary>
    /// Template that SetHeroHead clones into a slot as that slot's "modle" child.
    /// </summary>
    private GameObject heroHeadItem;

    /// <summary>
    /// Local transform of the model under the template's camera, captured in Init and applied to
    /// every hero SetHeroHead spawns, so each hero sits where the template placed its model.
    /// </summary>
    private Vector3 defaultHeroHeadLocalPos;
    private Vector3 defaultHeroHeadLocalScale;
    private Quaternion defaultHeroHeadLocalRotation;

    /// <summary>
    /// Slot index of the current day from the last sign-in reply; OnCheckinDataResult folds a reply
    /// of 7 back to 0.
    /// </summary>
    int nDay;
    /// <summary>
    /// Chooses between the t1/n1 and t2/n2 reward columns of the table.
    /// </summary>
    bool isFirstWeek;
    /// <summary>
    /// Set once the first sign-in reply arrives; show uses it to choose between requesting data and
    /// redrawing.
    /// </summary>
    bool haveGetReq;

    private ManagerRes m_res;
    private List<CheckinConfig.CheckinClass> checkDataList;

    private List<HeroListConfig.HeroConfigClass> heroJsonList;

    /// <summary>
    /// Maps each slot's "modle" clone to the texture its camera renders into, so the previous
    /// texture can be released when SetHeroHead replaces it.
    /// </summary>
    private Dictionary<GameObject, RenderTexture> heroRenderTextures = new Dictionary<GameObject, RenderTexture>();

    void Awake()
    {
        m_res = ManagerRes.getManager();
        m_lobby = MLFramework.Lobby;
        checkDataList = CheckinConfig.CheckinList();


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

    void Init()
    {
        // The panel opens only through this event, because Init hides the object at its end.
        ListenEvent(EventName.SHOW_CHECKIN_PANEL, show);

        heroFactory = transform.Find("HeroFactory").GetComponent<HeroFactory>();

        checkinRoot = transform.Find("checkin").gameObject;
        heroHeadItem = transform.Find("HeadItem").gameObject;

        // The camera's first child is the template's placeholder model; only its transform is
        // kept.
        GameObject cameraObj = heroHeadItem.transform.Find("Camera_hero").transform.GetChild(0).gameObject;
        defaultHeroHeadLocalPos = cameraObj.transform.localPosition;
        defaultHeroHeadLocalScale = cameraObj.transform.localScale;
        defaultHeroHeadLocalRotation = cameraObj.transform.localRotation;

        btn_collect = transform.Find("Button_collect").GetComponent<Button>();
        btn_collect.onClick.AddListener(OnCollectClick);

        btn_ads = transform.Find("Button_ads").GetComponent<Button>();
        btn_ads.onClick.AddListener(OnAdsClick);

        gameObject.SetActive(false);
    }

    void OnCollectClick()
    {
        m_lobby.ReqCheckin(false);
    }

    void OnAdsClick()
    {
        // A fresh listener is made on each click, and the check-in is sent only if the ad reports
        // a reward through OnReward.
        UpArpuCallbackListener t_listener = new UpArpuCallbackListener();
        t_listener.OnReward += OnReward;

        MonoSingleton<AdsTools>.Instance.PlayVideo(t_listener);
    }

    protected void OnReward()
    {
        // Sends the same request as OnCollectClick, but passes true instead of false.
        m_lobby.ReqCheckin(true);
    }

    void ListenEvent()
    {
        ListenEvent("LC_USER_GET_SIGNIN_DATA_ACK_P", OnCheckinDataResult);
        ListenEvent("MC_USER_GAME_GOLD_AWARD_P", OnGoldAwardResult);
        ListenEvent("MC_USER_OBTAIN_HERO_P", OnNewHeroResult);
        ListenEvent("MC_USER_SIGNIN_ACK_P", OnCheckinSucceeResult);
        ListenEvent("MC_USER_SIGNIN_FAILED_P", OnCheckinFailResult);
    }

    void OnCheckinFailResult(object data)
    {
        PublicUI.Toast(LanguageConfig.StringOfLanguage.GetLanguageString("CheckInTwice"));
    }

    void OnCheckinSucceeResult(object data)
    {
        // Asking for the state again lets OnCheckinDataResult redraw the slots with the advanced
        // day instead of updating them here.
        m_lobby.ReqCheckinData();
        DispatchEvent(EventName.REFRESH_HEROCHECKIN_PROGRESS, null);
        Badge.SetBadgeFlag(Badge.BADGE_FLAG.BADGE_CHECK_IN, false);
        EffectAudio.PlayCheckinAudio();
    }
    void OnGoldAwardResult(object data)
    {

    }

    void OnNewHeroResult(object data)
    {

    }

    void OnCheckinDataResult(object data)
    {
        // data must be a USER_SIGNIN_DATA; any other type throws InvalidCastException.
        USER_SIGNIN_DATA sigDate = (USER_SIGNIN_DATA)data;
        nDay = sigDate.cDay;
        isFirstWeek = sigDate.bFirstRound;

        print(nDay + "天数");
        haveGetReq = true;
        // A count of 7 starts the display over at slot 0 and switches to the second-round t2/n2
        // reward column.
        if (nDay == 7)
        {
            nDay = 0;
            isFirstWeek = false;
        }
        // In the first round the ad button is hidden when the current day's t1 is 1; nothing in
        // this class activates it again.
        if (isFirstWeek && checkDataList[nDay].t1 == 1)
        {
            btn_ads.gameObject.SetActive(false);
        }

        upDateUI();
    }

    void upDateUI()
    {
        // With no day claimed yet, slot 0 is drawn as chosen and every other slot as normal, so no
        // slot is marked done.
        if (nDay == 0 || nDay == 7)
        {
            for (var i = 0; i < checkDataList.Count; i++)
            {
                GameObject t_rootOBj = checkinRoot.transform.GetChild(i).gameObject;
                GameObject normalObj = t_rootOBj.transform.Find("Image_normal").gameObject;
                GameObject chooseObj = t_rootOBj.transform.Find("Image_choose").gameObject;
                GameObject doneObj = t_rootOBj.transform.Find("Image_done").gameObject;
                // Hides any hero clone left from an earlier draw; SetHeroHead turns it back on for
                // slots that still show a hero.
                if (t_rootOBj.transform.Find("modle") != null)
                {
                    t_rootOBj.transform.Find("modle").gameObject.SetActive(false);
                }

                int t;
                int n;

                if (isFirstWeek)
                {
                    t = checkDataList[i].t1;
                    n = checkDataList[i].n1;
                }
                else
                {
                    t = checkDataList[i].t2;
                    n = checkDataList[i].n2;
                }
                GameObject t_choose = null;
                if (i == 0)
                {
                    normalObj.SetActive(false);
                    chooseObj.SetActive(true);
                    doneObj.SetActive(false);
                    t_choose = chooseObj;
                }
                else
                {
                    normalObj.SetActive(true);
                    chooseObj.SetActive(false);
                    doneObj.SetActive(false);


                    t_choose = normalObj;
                }
                Image Image_hero = t_choose.transform.Find("Image_hero").GetComponent<Image>();
                Image Image_coin = t_choose.transform.Find("Image_coin").GetComponent<Image>();
                Text Text_num = t_choose.transform.Find("Image_coin/Text_num").GetComponent<Text>();
                // A t of 0 is a coin reward that shows n as the amount, so n = 50 gives "X50". Any
                // other t treats n as a hero id that SetHeroHead renders.
                if (t == 0)
                {
                    Image_hero.gameObject.SetActive(false);
                    Image_coin.gameObject.SetActive(true);
                    Text_num.text = "X" + n;
                }
                else
                {
                    Image_hero.gameObject.SetActive(false);
                    Image_coin.gameObject.SetActive(false);
                    SetHeroHead(t_rootOBj, n, i);
                }
            }
        }
        else
        {
            for (var i = 0; i < checkDataList.Count; i++)
            {
                GameObject t_rootOBj = checkinRoot.transform.GetChild(i).gameObject;
                GameObject normalObj = t_rootOBj.transform.Find("Image_normal").gameObject;
                GameObject chooseObj = t_rootOBj.transform.Find("Image_choose").gameObject;
                GameObject doneObj = t_rootOBj.transform.Find("Image_done").gameObject;
                if (t_rootOBj.transform.Find("modle") != null)
                {
                    t_rootOBj.transform.Find("modle").gameObject.SetActive(false);
                }
                int t;
                int n;

                if (isFirstWeek)
                {
                    t = checkDataList[i].t1;
                    n = checkDataList[i].n1;
                }
                else
                {
                    t = checkDataList[i].t2;
                    n = checkDataList[i].n2;
                }
                GameObject t_choose = null;

                // Example with nDay = 3: slots 0 to 2 are done, slot 3 is chosen and slots 4
                // onward are normal.
                if (i < nDay)
                {
                    normalObj.SetActive(false);
                    chooseObj.SetActive(false);
                    doneObj.SetActive(true);

                }
                else if (i == nDay)
                {
                    normalObj.SetActive(false);
                    chooseObj.SetActive(true);
                    doneObj.SetActive(false);
                    t_choose = chooseObj;
                }
                else
                {
                    normalObj.SetActive(true);
                    chooseObj.SetActive(false);
                    doneObj.SetActive(false);


                    t_choose = normalObj;
                }
                // Done slots leave t_choose null, so their reward content is not refreshed and
                // their hero clone stays hidden from the step above.
                if (t_choose != null)
                {
                    Image Image_hero = t_choose.transform.Find("Image_hero").GetComponent<Image>();
                    Image Image_coin = t_choose.transform.Find("Image_coin").GetComponent<Image>();
                    Text Text_num = t_choose.transform.Find("Image_coin/Text_num").GetComponent<Text>();
                    if (t == 0)
                    {
                        Image_hero.gameObject.SetActive(false);
                        Image_coin.gameObject.SetActive(true);
                        Text_num.text = "X" + n;
                    }
                    else
                    {
                        Image_hero.gameObject.SetActive(false);
                        Image_coin.gameObject.SetActive(false);
                        SetHeroHead(t_rootOBj, n, i);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Spawns or reuses the "modle" child, makes a 300x300 RenderTexture for it, and swaps the hero
    /// under its camera. A new texture is made on every call, and the one it replaces is released.
    /// </summary>
    void SetHeroHead(GameObject rootObj, int value, int pos)
    {
        RenderTexture t_render = new RenderTexture(300, 300, 1);

        GameObject t_ModleObj = null;
        if (rootObj.transform.Find("modle") == null)
        {
            t_ModleObj = GameObject.Instantiate(heroHeadItem);
            t_ModleObj.transform.name = "modle";
            t_ModleObj.transform.SetParent(rootObj.transform, false);
        }
        else
        {
            t_ModleObj = rootObj.transform.Find("modle").gameObject;
        }
        // The slot at index 6 keeps the clone's current scale and sits higher and further right;
        // every other slot shrinks the clone to 0.6.
        if (pos == 6)
        {
            t_ModleObj.transform.localPosition = new Vector3(28f, 100f, 0);
        }
        else
        {
            t_ModleObj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            t_ModleObj.transform.localPosition = new Vector3(0f, 40f, 0);
        }

        Text name = t_ModleObj.transform.Find("Text_name").GetComponent<Text>();

        name.text = GetNameById(value);

        RawImage t_rowImage = t_ModleObj.transform.Find("RawImage").GetComponent<RawImage>();
        RenderTexture t_oldRender;
        if (heroRenderTextures.TryGetValue(t_ModleObj, out t_oldRender) && t_oldRender != null)
        {
            t_oldRender.Release();
            GameObject.Destroy(t_oldRender);
        }
        heroRenderTextures[t_ModleObj] = t_render;
        t_rowImage.texture = t_render;

        // The clone is visible only when pos >= nDay; for example, nDay = 3 hides pos 0 to 2 and
        // shows pos 3 onward.
        t_ModleObj.gameObject.SetActive(!(nDay - 1 >= pos));

        Camera t_camera = t_ModleObj.transform.Find("Camera_hero").GetComponent<Camera>();
        t_camera.targetTexture = t_render;
        // The previous hero under the camera is destroyed before the new one is added, and Destroy
        // takes effect at the end of the frame.
        if (t_camera.transform.GetChild(0) != null)
        {
            GameObject.Destroy(t_camera.transform.GetChild(0).gameObject);
        }
        // The hero is spawned as a child of the camera with the transform captured in Init, so its
        // framing matches the template's model.
        GameObject t_heroObj = GameObject.Instantiate(heroFactory.GetHeroByID(value));
        t_heroObj.transform.SetParent(t_camera.transform, false);
        t_heroObj.transform.localPosition = defaultHeroHeadLocalPos;
        t_heroObj.transform.localRotation = defaultHeroHeadLocalRotation;
        t_heroObj.transform.localScale = defaultHeroHeadLocalScale;
    }

    string GetNameById(int heroId)
    {
        // Returned when no entry has the id.
        string name = "hero";

        // The hero list is fetched again on every call and searched in order, and the first
        // matching id wins.
        heroJsonList = HeroListConfig.HeroConfigList();

        for (int i = 0; i < heroJsonList.Count; i++)
        {
            if (heroJsonList[i].id == heroId)
            {
                name = heroJsonList[i].name;
                break;
            }
        }
        return name;
    }

    void show(object obj)
    {
        // The first open requests the state and lets the reply redraw the slots; later opens
        // redraw from the cached nDay and isFirstWeek without asking the server.
        if (!haveGetReq)
        {
            m_lobby.ReqCheckinData();
        }
        else
        {
            upDateUI();
        }

        // The panel is activated before any reply arrives, so on the first open the slots show
        // their prefab state until OnCheckinDataResult runs.
        gameObject.SetActive(true);
    }
}
