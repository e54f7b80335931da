/*
 * Callbacks for banner ad events, each passing the unit ID; the load and auto-refresh failure
 * callbacks also pass an error code and message as strings.
 */
using UnityEngine;
using UpArpuAds.Common;

namespace UpArpuAds.Api
{
    public interface UpArpuBannerAdListener
    {
        void onAdLoad(string unitId);

        void onAdLoadFail(string unitId, string code, string message);

        void onAdImpress(string unitId);

        void onAdClick(string unitId);

        void onAdAutoRefresh(string unitId);

        void onAdAutoRefreshFail(string unitId, string code, string message);

        void onAdClose(string unitId);
    }
}
