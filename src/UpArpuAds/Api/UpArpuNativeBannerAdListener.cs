using UnityEngine;
using UpArpuAds.Common;

namespace UpArpuAds.Api
{
    /// <summary>
    /// This shares the native listener's load and click callbacks. In place of video events it
    /// reports auto refresh results and close-button clicks. Refresh failure is named
    /// onAdAutoRefreshFailure here, not onAdAutoRefreshFail.
    /// </summary>
    public interface UpArpuNativeBannerAdListener
    {
        /**
		 * 当广告加载成功后，触发onAdLoaded
		 * @param unitId
		 */
        void onAdLoaded(string unitId);

        /**
		 * 当广告加载失败后，触发onAdLoadFail
		 * @param unitId 广告位ID
		 * @param code   错误码
		 * @param message 错误信息
		 */
        void onAdLoadFail(string unitId, string code, string message);

        /**
		 * 当广告展示后，触发onAdImpressed
		 * @param unitId
		 */
        void onAdImpressed(string unitId);

        /**
		 * 当广告点击后，触发onAdClicked
		 * @param unitId
		 */
        void onAdClicked(string unitId);

        /**
		 * 当自动刷新成功后，触发onAdAutoRefresh
		 * @param unitId
		 */
        void onAdAutoRefresh(string unitId);

        /**
		 * 当自动刷新失败后，触发onAdAutoRefreshFailure
		 * @param unitId
		 * @param code
		 * @param message
		 */
        void onAdAutoRefreshFailure(string unitId, string code, string message);

        /**
		 * 当广告关闭按钮被点击后，触发onAdCloseButtonClicked
		 * @param unitId
		 */
        void onAdCloseButtonClicked(string unitId);
    }
}
