using UnityEngine;
using UpArpuAds.Common;

namespace UpArpuAds.Api
{
    /// <summary>
    /// Load, impression and click callbacks end in -ed here, unlike the banner listener. Video
    /// playback adds start, end and progress callbacks.
    /// </summary>
    public interface UpArpuNativeAdListener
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
		 * 当视频广告开始播放时，触发onAdVideoStart
		 * @param unitId
		 */
        void onAdVideoStart(string unitId);

        /**
		 * 当视频广告播放完成后，触发 onAdVideoEnd
		 * @param unitId
		 */
        void onAdVideoEnd(string unitId);

        /**
		 * 当视频广告在播放过程时，触发onAdVideoProgress
		 * @param unitId
		 * @param progress
		 */
        void onAdVideoProgress(string unitId, int progress);

    }
}
