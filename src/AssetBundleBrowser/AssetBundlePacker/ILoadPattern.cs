using System;
using UnityEngine.SceneManagement;

namespace AssetBundleBrowser.AssetBundlePacker
{
    /// <summary>
    /// How the resource managers reach content: straight from Resources, or through the bundle manager.
    /// </summary>
    public interface ILoadPattern
    {
        UnityEngine.Object LoadAsset(Type type, string path);

        UnityEngine.AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode);
    }
}
