using System;

namespace AssetBundleBrowser.AssetBundlePacker
{
    /// <summary>
    /// Loads assets through the load pattern the launcher chose.
    /// </summary>
    public static class ResourcesManager
    {
        public static ILoadPattern LoadPattern = new DefaultLoadPattern();

        public static UnityEngine.Object LoadContainerResource(Type type, string path)
        {
            return LoadPattern.LoadAsset(type, path);
        }
    }
}
