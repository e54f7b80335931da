/*
 * Client contract for interstitial ads keyed by unit ID: load with a JSON map of settings,
 * register a listener, check readiness, show, and clear the cached ad.
 */
using UnityEngine;
using UpArpuAds.Api;

namespace UpArpuAds.Common
{
    public interface IUpArpuInterstitialAdClient
    {
        void loadInterstitialAd(string unitId, string mapJson);

        void setListener(UpArpuInterstitialAdListener listener);

        bool hasInterstitialAdReady(string unitId);

        void showInterstitialAd(string unitId);

        /**
		 * 清除缓存的广告，在非自动缓存情况下准备新的广告调用
	 	 * @param unitId
		 */
        void cleanCache(string unitId);
    }
}
