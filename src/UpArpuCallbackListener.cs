/*
 * Turns the SDK's rewarded-video callbacks into optional delegate fields: each callback writes a
 * log line, then invokes the matching ED_Void field if it is set. Unit ids and error codes are not
 * forwarded, because the delegates are invoked with no arguments. AdsTools attaches LoadVideo to
 * OnRewardedVideoAdPlayEnd, and TestAds attaches its handler to OnReward.
 */
using UnityEngine;
using UpArpuAds.Api;

class UpArpuCallbackListener: UpArpuRewardedVideoListener
{
    /// <summary>
    /// These are public delegate fields, so callers can assign or combine handlers; a null field
    /// means that stage is simply ignored.
    /// </summary>
    public ED_Void OnRewardedVideoAdLoaded;
    public ED_Void OnRewardedVideoAdLoadFail;
    public ED_Void OnRewardedVideoAdPlayStart;
    public ED_Void OnRewardedVideoAdPlayEnd;
    public ED_Void OnRewardedVideoAdPlayFail;
    public ED_Void OnRewardedVideoAdPlayClosed;
    public ED_Void OnRewardedVideoAdPlayClicked;
    public ED_Void OnReward;
    public void onRewardedVideoAdLoaded(string unitId)
    {
        Debug.Log("Developer onRewardedVideoAdLoaded------");
        if (OnRewardedVideoAdLoaded != null)
            OnRewardedVideoAdLoaded();
    }

    public void onRewardedVideoAdLoadFail(string unitId, string code, string message)
    {
        Debug.Log("Developer onRewardedVideoAdLoadFail------:code" + code + "--message:" + message);
        if (OnRewardedVideoAdLoadFail != null)
            OnRewardedVideoAdLoadFail();
    }

    public void onRewardedVideoAdPlayStart(string unitId)
    {
        Debug.Log("Developer onRewardedVideoAdPlayStart------");
        if (OnRewardedVideoAdPlayStart != null)
            OnRewardedVideoAdPlayStart();
    }

    public void onRewardedVideoAdPlayEnd(string unitId)
    {
        Debug.Log("Developer onRewardedVideoAdPlayEnd------");
        if (OnRewardedVideoAdPlayEnd != null)
            OnRewardedVideoAdPlayEnd();
    }

    public void onRewardedVideoAdPlayFail(string unitId, string code, string message)
    {
        Debug.Log("Developer onRewardedVideoAdPlayFail------code:"+code+"---message:"+message);
        if (OnRewardedVideoAdPlayFail != null)
            OnRewardedVideoAdPlayFail();
    }

    /// <summary>
    /// isReward is only logged; OnRewardedVideoAdPlayClosed fires the same way whether or not a
    /// reward was granted.
    /// </summary>
    public void onRewardedVideoAdPlayClosed(string unitId, bool isReward)
    {
        Debug.Log("Developer onRewardedVideoAdPlayClosed------isReward:"+isReward);
        if (OnRewardedVideoAdPlayClosed != null)
            OnRewardedVideoAdPlayClosed();
    }

    public void onRewardedVideoAdPlayClicked(string unitId)
    {
        Debug.Log("Developer onRewardVideoAdPlayClicked------");
        if (OnRewardedVideoAdPlayClicked != null)
            OnRewardedVideoAdPlayClicked();
    }

    public void onReward(string unitId)
    {
        Debug.Log("Developer onReward-----");
        if (OnReward != null)
            OnReward();
    }
}
