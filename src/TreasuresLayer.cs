/*
 * Presents the contents of an opened treasure box. The open-box reply shows the layer, stores its
 * award list and plays a box-open animation for the first award. Each further ShowNextAward call
 * shows the next award, and the call after the last one swaps the animation for a result list
 * built from two row templates detached in Awake. The panel closes through either a plain collect
 * button or a rewarded video, whose reward callback requests the ads box award before closing.
 * Both close paths clear the award list, so later ShowNextAward calls do nothing.
 */
using System.Collections.Generic;
using MainLogic;
using UnityEngine;
using UnityEngine.UI;

public class TreasuresLayer : LobbyEventUI
{
    private GameObject m_goldTemplate;
    private GameObject m_heroTemplate;

    private List<SignInAward> m_awards;
    /// <summary>
    /// Index of the next award to show; it is reset to zero for each box.
    /// </summary>
    private int m_currIndex = 0;

    void Start()
    {

    }

    void Update()
    {

    }

    private void Awake()
    {
        m_goldTemplate = transform.Find("Result/List/Award_gold").gameObject;
        m_goldTemplate.transform.SetParent(null, false);

        m_heroTemplate = transform.Find("Result/List/Award_hero").gameObject;
        m_heroTemplate.transform.SetParent(null, false);

        ListenEvent();

        transform.Find("Result/Recieve_adv").GetComponent<Button>().onClick.AddListener(() =>
        {
            var callbackListener = new UpArpuCallbackListener();
            callbackListener.OnReward += OnReward;
            // The listener's OnReward is hooked to this layer's OnReward before the video starts,
            // so the ads award request and closing happen only when the ad reports its reward.
            MonoSingleton<AdsTools>.Instance.PlayVideo(callbackListener);
        });

        transform.Find("Result/Recieve").GetComponent<Button>().onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
            m_awards = null;
        });
    }

    protected void OnReward()
    {
        MLFramework.Lobby.ReqGetBoxAdsAward();
        gameObject.SetActive(false);
        m_awards = null;
    }

    private void ListenEvent()
    {
        ListenEvent("MC_USER_OPEN_BOX_ACK_P", OnTreasureBoxOpen);
    }

    private void OnTreasureBoxOpen(object obj)
    {
        gameObject.SetActive(true);
        var ack = (User_Open_Box_Ack)obj;
        m_awards = ack.award;
        // Show the reward one by one.
        ShowAwardOneByOne();
    }

    private void ShowAwardOneByOne()
    {
        m_currIndex = 0;
        transform.Find("Anim").gameObject.SetActive(true);
        transform.Find("Result").gameObject.SetActive(false);
        ShowNextAward();
    }

    public void ShowNextAward()
    {
        if (m_awards == null)
            return;

        // With three awards, the first three calls show awards 0, 1 and 2, and the fourth shows
        // the result list; an empty list goes straight to the result.
        if (m_currIndex >= m_awards.Count)
        {
            ShowAwardsResult(m_awards);
            return;
        }

        ShowAward(m_awards[m_currIndex]);
        ++m_currIndex;
    }

    private void ShowAward(SignInAward award)
    {
        var anim = transform.Find("Anim").GetComponent<Animator>();
        anim.Play("BoxOpen");
        EffectAudio.PlayTreasureAudio();


        // Both award widgets are hidden first, so only the one matching this award's type becomes
        // visible; any other type leaves both hidden.
        var goldAward = transform.Find("Anim/Award/Award_gold");
        goldAward.gameObject.SetActive(false);
        var heroAward = transform.Find("Anim/Award/Award_hero");
        heroAward.gameObject.SetActive(false);
        switch (award.type)
        {
            case Box_Award_Type.Box_Award_Type_Gold:
                {
                    goldAward.gameObject.SetActive(true);
                    var text = goldAward.GetComponentInChildren<Text>();
                    text.text = string.Format("+{0}", award.num);
                    break;
                }
                
            case Box_Award_Type.Box_Award_Type_Hero:
                {
                    heroAward.gameObject.SetActive(true);
                    var img = heroAward.Find("Hero").GetComponent<Image>();
                    img.sprite = Resources.Load<Sprite>(string.Format("pictures/HeroIcon/{0}", award.num));
                    break;
                }
        }
    }

    private void ShowAwardsResult(List<SignInAward> awards)
    {
        transform.Find("Anim").gameObject.SetActive(false);
        transform.Find("Result").gameObject.SetActive(true);

        var list = transform.Find("Result/List");
        // Each old row is detached before Destroy, because Destroy only takes effect at the end of
        // the frame; detaching empties the list at once so new rows are not laid out beside old
        // ones.
        for (int i = list.childCount - 1; i >= 0; i--)
        {
            var item = list.GetChild(i);
            item.SetParent(null);
            UnityEngine.Object.Destroy(item.gameObject);
        }

        // Rows follow the order of the award list: gold rows show the amount with a plus sign, and
        // hero rows load the icon named by the award number.
        for (int i = 0; i < awards.Count; i++)
        {
            var award = awards[i];
            switch (award.type)
            {
                case Box_Award_Type.Box_Award_Type_Gold:
                    {
                        var goldObj = UnityEngine.Object.Instantiate<GameObject>(m_goldTemplate);
                        goldObj.SetActive(true);
                        goldObj.transform.SetParent(list, false);
                        var text = goldObj.GetComponentInChildren<Text>();
                        text.text = string.Format("+{0}", System.Convert.ToString(award.num));
                        break;
                    }
                case Box_Award_Type.Box_Award_Type_Hero:
                    {
                        var heroObj = UnityEngine.Object.Instantiate<GameObject>(m_heroTemplate);
                        heroObj.SetActive(true);
                        heroObj.transform.SetParent(list, false);
                        var img = heroObj.transform.Find("Hero").GetComponentInChildren<Image>();
                        img.sprite = Resources.Load<Sprite>(string.Format("pictures/HeroIcon/{0}", award.num));
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Feeds a sample reply through OnTreasureBoxOpen: two gold awards with amounts from 34 to 66,
    /// since the integer Random.Range excludes its upper bound, followed by hero award 2.
    /// </summary>
    private void TestAward()
    {
        var user_open_box_result_ack = new User_Open_Box_Ack();
        user_open_box_result_ack.bSuc = true;
        user_open_box_result_ack.award = new List<SignInAward>();
        for (int i = 0; i < 3; i++)
        {
            var award = new SignInAward();
            if (i != 2)
            {
                award.type = Box_Award_Type.Box_Award_Type_Gold;
                award.num = Random.Range(34, 67);
            }
            else {
                award.type = Box_Award_Type.Box_Award_Type_Hero;
                award.num = 2;
            }
            user_open_box_result_ack.award.Add(award);
        }
        OnTreasureBoxOpen(user_open_box_result_ack);
    }
}
