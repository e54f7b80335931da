/*
 * Runs a startup coroutine on the singleton: waits for the bundle manager, updates from one
 * server, waits for the update to finish and the manager to be ready again, then loads a scene.
 */
using AssetBundleBrowser.AssetBundlePacker;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Test : MonoSingleton<Test>
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Callable without an instance reference; the coroutine runs on the singleton's object, so
    /// destroying that object stops the sequence.
    /// </summary>
    public static void GOGOGO()
    {  
        Test.Instance.StartCoroutine(Test.Instance.GoToS());
    }

    public IEnumerator GoToS()
    {
        yield return new WaitUntil(() => { return AssetBundleManager.Instance.WaitForLaunch(); });
        Updater.Instance.StartUpdate(new List<string>() { "http://203.0.113.238:8080/game/u3d/test001/" }, string.Empty);
        yield return new WaitUntil(() => { return Updater.Instance.IsDone; });
        // Holds the scene load until the manager reports ready again after the update.
        yield return new WaitUntil(() => { return AssetBundleManager.Instance.WaitForLaunch(); });
        SceneResourcesManager.LoadSceneAsync("TestScene", LoadSceneMode.Single);
    }
}
