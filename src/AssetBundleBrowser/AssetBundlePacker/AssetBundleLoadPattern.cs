using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace AssetBundleBrowser.AssetBundlePacker
{
    /// <summary>
    /// Loads through the bundle manager, which must have launched first.
    /// </summary>
    public class AssetBundleLoadPattern : ILoadPattern
    {
        public UnityEngine.Object LoadAsset(Type type, string path)
        {
            return AssetBundleManager.Instance.LoadAsset(type, path);
        }

        public AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return AssetBundleManager.Instance.LoadSceneAsync(sceneName, mode);
        }
    }
}
