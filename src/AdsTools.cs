/*
 * Shows rewarded-video ads for one placement through the UpArpuAds SDK from a Unity singleton.
 * InitSDK sets the channel, custom map and logging, starts the SDK, then has Unity call LoadVideo
 * every two seconds. LoadVideo asks for an ad only when none is ready. On its first such call it
 * also registers a shared UpArpuCallbackListener and the settings from addsetting. SetListener
 * stores the listener and chains LoadVideo onto its play-end event, so a finished video starts the
 * next load; PlayVideo shows a ready ad or falls back to LoadVideo.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

using UpArpuAds.Api;
using Debug = UnityEngine.Debug;
using UpArpuAds.ThirdParty.MiniJSON;
using System;
public class AdsTools : MonoSingleton<AdsTools> {
    /// <summary>
    /// Null until SetListener first stores a listener; LoadVideo uses that null as its cue to
    /// register the callback listener and ad settings only once.
    /// </summary>
    private UpArpuRewardedVideoListener mCallbackListener;
    /// <summary>
    /// Static placement used by every readiness check, load and show call in this class.
    /// </summary>
    public static string mPlacementId_rewardvideo_all = "YOUR_PLACEMENT_ID";//猫猫_任意入口激励视频广告  
    #region help
    /// <summary>
    /// Builds the per-stage settings map given to the SDK: each string key maps to a
    /// MiniJSON-serialized dictionary, most of them empty, with keys 13, 14 and 15 carrying
    /// options. Dictionary.Add throws on a repeated key, so any new entry needs a distinct key.
    /// </summary>
    private Dictionary<string, object> addsetting()
    {

        Dictionary<string, object> dicSettings = new Dictionary<string, object>();

        //激励视频的各个环节可以设置样式参数
        Dictionary<string, object> setting_loadStart = new Dictionary<string, object>();
        dicSettings.Add("2" + "", Json.Serialize(setting_loadStart));

        Dictionary<string, object> setting_loadEnd = new Dictionary<string, object>();
        dicSettings.Add("6" + "", Json.Serialize(setting_loadEnd));

        Dictionary<string, object> setting_play = new Dictionary<string, object>();
        dicSettings.Add("5" + "", Json.Serialize(setting_play));

        Dictionary<string, object> setting_prize = new Dictionary<string, object>();
        dicSettings.Add("4" + "", Json.Serialize(setting_prize));

        Dictionary<string, object> setting_install = new Dictionary<string, object>();
        dicSettings.Add("3" + "", Json.Serialize(setting_install));

        Dictionary<string, object> setting_score = new Dictionary<string, object>();
        dicSettings.Add("7" + "", Json.Serialize(setting_score));

        Dictionary<string, object> setting_score_result = new Dictionary<string, object>();
        dicSettings.Add("9" + "", Json.Serialize(setting_score_result));

        Dictionary<string, object> setting_close = new Dictionary<string, object>();
        dicSettings.Add("10" + "", Json.Serialize(setting_close));

        Dictionary<string, object> setting_show = new Dictionary<string, object>();
        dicSettings.Add("11" + "", Json.Serialize(setting_show));

        Dictionary<string, object> setting_reward = new Dictionary<string, object>();
        dicSettings.Add("12" + "", Json.Serialize(setting_reward));

        Dictionary<string, object> setting_download_enablesound = new Dictionary<string, object>();

        setting_download_enablesound.Add("orientation", 1);
        setting_download_enablesound.Add("isSoundEnable", true);
        setting_download_enablesound.Add("isBackButtonImmediatelyEnable", false);
        dicSettings.Add("13" + "", Json.Serialize(setting_download_enablesound));


        //scorewall

        Dictionary<string, object> setting_scorewall = new Dictionary<string, object>();
        setting_scorewall.Add("enableConfirmationDialog", false);
        setting_scorewall.Add("enableResultsDialog", false);
        dicSettings.Add("14" + "", Json.Serialize(setting_scorewall));


        //video/getManualRewardsetting

        Dictionary<string, object> setting_manualReward = new Dictionary<string, object>();
        setting_manualReward.Add("requirePermission", true);
        setting_manualReward.Add("orientation", 1);
        setting_manualReward.Add("supportDeepLink", true);
        setting_manualReward.Add("rewardName", "金币");
        setting_manualReward.Add("rewardCount", 1);
        dicSettings.Add("15" + "", Json.Serialize(setting_manualReward));

        return dicSettings;
    }

    public void InitSDK()
    {
        Debug.Log("Version of the runtime: " + Application.unityVersion);
        Debug.Log("Developer init sdk");
        Debug.Log(" Developer Screen size : {" + Screen.width + ", " + Screen.height + "}");

        UpArpuSDKAPI.setChannel("unity3d_test_channel");
        Dictionary<string, string> map = new Dictionary<string, string>();
        map.Add("unity3d_data", "test_data");
        UpArpuSDKAPI.initCustomMap(map);
        UpArpuSDKAPI.setLogDebug(true);
        UpArpuSDKAPI.initSDK("YOUR_APP_ID", "YOUR_APP_KEY", new InitListener());//猫猫小游戏  id

        // The first call comes after 1 second, then one every 2 seconds while this component
        // lives. Unity finds the method by its string name, so renaming LoadVideo stops the
        // polling without a compile error.
        InvokeRepeating("LoadVideo", 1, 2);
    }

    /// <summary>
    /// 通用加载视频  建议都要加载
    /// </summary>
    public void LoadVideo()
    {
        // Nothing happens while an ad is already loaded, so the repeating poll is just a readiness
        // check until that ad is shown.
        if (!UpArpuRewardedVideo.Instance.hasAdReady(mPlacementId_rewardvideo_all))
        {
            if (mCallbackListener == null)  //只设置一次回调断点
            {
                // The listener and settings are set before the first loadVideoAd call, so the SDK
                // has them for that request.
                UpArpuCallbackListener listener = new UpArpuCallbackListener();
                Debug.Log("Developer init video....unitid:" + mPlacementId_rewardvideo_all);
                SetListener(listener);
                UpArpuRewardedVideo.Instance.addsetting(mPlacementId_rewardvideo_all, addsetting());
            }
            UpArpuRewardedVideo.Instance.loadVideoAd(mPlacementId_rewardvideo_all, new Dictionary<string, string>());
        }
    }

    /// <summary>
    /// 设置回调
    /// </summary>
    /// <param name="listener"></param>
    public void SetListener(UpArpuRewardedVideoListener listener)
    {
        
        // A null argument changes nothing and keeps the earlier listener.
        if (listener != null)
        {
            mCallbackListener = listener;
            (listener as UpArpuCallbackListener).OnRewardedVideoAdPlayEnd += LoadVideo; //添加一个看完视频后再次加载视频的自动回调
            UpArpuRewardedVideo.Instance.setListener(listener);
        }
    }

    /// <summary>
    /// 通用播放视频接口
    /// </summary>
    /// <param name="listener"></param>
    public void PlayVideo(UpArpuRewardedVideoListener listener = null)
    {
        // If no ad is ready, the passed listener is not registered and only a load is started, so
        // the click has to be repeated once the ad arrives.
        if (UpArpuRewardedVideo.Instance.hasAdReady(mPlacementId_rewardvideo_all))
        {
            if(listener!=null) //设置回调监听，不设置时沿用上次listener对象
            {
                SetListener(listener);
            }
            UpArpuRewardedVideo.Instance.showAd(mPlacementId_rewardvideo_all);
        }
        else
        {
            LoadVideo();
        }
    }
    #endregion
}

/// <summary>
/// Receives the result of initSDK and only logs it; InitSDK schedules loading whether or not
/// initialization succeeds.
/// </summary>
public class InitListener: UpArpuSDKInitListener
{
    public void initSuccess()
    {
        Debug.Log("Developer Develop callback SDK initSuccess");
    }

    public void initFail(string msg)
    {
        Debug.Log("Developer callback SDK initFail:"+msg);
    }
}
