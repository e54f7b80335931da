/*
 * Demo scene script. Awake starts the SDK and requests a video. Start hooks up the Btn_Play
 * button, so each click builds a fresh callback listener with OnReward attached and passes it to
 * PlayVideo, which either shows the ad or reloads.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestAds : MonoBehaviour {
    private void Awake()
    {
        AdsTools.Instance.InitSDK();
        AdsTools.Instance.LoadVideo();
    }

    // Use this for initialization
    void Start () {
        UnityEngine.GameObject.Find("Btn_Play").GetComponent<Button>().onClick.AddListener(OnClickPlay);
    }

    protected void OnClickPlay()
    {
        string buttonName = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name;
        switch (buttonName)
        {
            case "Btn_Play"://播放视频
                UpArpuCallbackListener upArpuCallback = new UpArpuCallbackListener();
                upArpuCallback.OnReward += OnReward;
                AdsTools.Instance.PlayVideo(upArpuCallback);
                break;
        }
    }

    protected void OnReward()
    {
    

    }
}
