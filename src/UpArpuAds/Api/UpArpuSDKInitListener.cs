/*
 * Callbacks reporting whether the ad SDK started, with a message on failure.
 */
using UnityEngine;
using UpArpuAds.Common;

namespace UpArpuAds.Api
{
    public interface UpArpuSDKInitListener
    {
        void initSuccess();
        void initFail(string message);
    }
}
