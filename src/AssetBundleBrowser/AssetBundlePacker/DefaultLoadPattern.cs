using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace AssetBundleBrowser.AssetBundlePacker
{
    /// <summary>
    /// Loads straight from Resources: an asset path drops its extension; scenes load by name.
    /// </summary>
    public class DefaultLoadPattern : ILoadPattern
    {
        public UnityEngine.Object LoadAsset(Type type, string path)
        {
            string name = Path.ChangeExtension(path, null).Replace('\\', '/');
            return Resources.Load(name, type);
        }

        public AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return SceneManager.LoadSceneAsync(sceneName, mode);
        }
    }
}
