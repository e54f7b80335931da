using System.Collections.Generic;
using UnityEngine;
using UpArpuAds.Api;
namespace UpArpuAds.Common
{
    public interface IUpArpuNativeBannerAdClient
    {
        /// <summary>
        /// Loading is per unit id, so adReady, showAd and removeAd must use the id that was loaded.
        /// </summary>
        void loadAd(string unitId, string mapJson);

        /**
		 * 广告是否准备就绪
         * @param unitId
		 * @return true: 广告准备就绪 false: 广告未准备就绪
		 */
        bool adReady(string unitId);

        //设置广告加载相关的回调接口
        void setListener(UpArpuNativeBannerAdListener listener);

        /**
		 * 显示广告
		 * @param unitId
		 * @param rect view的坐标和宽高: top，left，width，height
		 */
        void showAd(string unitId, UpArpuRect rect, Dictionary<string, string> pairs);

        // 移除广告view
        void removeAd(string unitId);
    }
}
