/*
 * Startup coroutine: it flags hot fix as needed, picks asset-bundle or default loading for scenes
 * and resources, waits until the asset bundle manager reports ready, then instantiates the launch
 * prefab.
 */
using System.Collections;
using System.Collections.Generic;
using AssetBundleBrowser.AssetBundlePacker;
using UnityEngine;

public class GameLaunch : MonoBehaviour
{
    IEnumerator Start()
    {
        SettingReader.ScriptableObject.IsNeedHotFix = true;

        // Builds outside the editor always load from bundles; inside the editor the setting
        // decides.
        if (SettingReader.ScriptableObject.isLoadFromAssetBundle || !Application.isEditor)
        {
            SceneResourcesManager.LoadPattern = new AssetBundleLoadPattern();
            ResourcesManager.LoadPattern = new AssetBundleLoadPattern();
        }
        else
        {
            SceneResourcesManager.LoadPattern=new DefaultLoadPattern();
            ResourcesManager.LoadPattern = new DefaultLoadPattern();
        }

        yield return new WaitUntil(() => MonoSingleton<AssetBundleManager>.Instance.WaitForLaunch());

        Instantiate(ResourcesManager.LoadContainerResource(typeof(GameObject), "Prefabs/GameLaunch.prefab"));
    }
}
