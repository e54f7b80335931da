using UnityEngine;
using UnityEngine.SceneManagement;

namespace AssetBundleBrowser.AssetBundlePacker
{
    /// <summary>
    /// Loads scenes through the load pattern the launcher chose.
    /// </summary>
    public static class SceneResourcesManager
    {
        public static ILoadPattern LoadPattern = new DefaultLoadPattern();

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return LoadPattern.LoadSceneAsync(sceneName, mode);
        }
    }
}
