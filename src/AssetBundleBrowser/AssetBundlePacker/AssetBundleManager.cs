using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace AssetBundleBrowser.AssetBundlePacker
{
    /// <summary>
    /// Owns the game's content. It launches over a frame, reading which content folders it holds;
    /// until then WaitForLaunch is false and nothing can be loaded through it.
    /// </summary>
    public class AssetBundleManager : MonoSingleton<AssetBundleManager>
    {
        bool m_launched;
        string[] m_bundles = new string[0];

        void Awake()
        {
            StartCoroutine(Launch());
        }

        IEnumerator Launch()
        {
            yield return null;
            string root = Path.Combine(Application.dataPath, "Resources");
            if (Directory.Exists(root))
                m_bundles = Directory.GetDirectories(root);
            Debug.Log("AssetBundleManager launched with " + m_bundles.Length + " bundles");
            m_launched = true;
        }

        public bool WaitForLaunch()
        {
            return m_launched;
        }

        public UnityEngine.Object LoadAsset(Type type, string path)
        {
            if (!m_launched)
            {
                Debug.LogError("AssetBundleManager is not launched: " + path);
                return null;
            }
            return Resources.Load(Path.ChangeExtension(path, null).Replace('\\', '/'), type);
        }

        public AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return SceneManager.LoadSceneAsync(sceneName, mode);
        }
    }
}
