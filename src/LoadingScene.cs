/*
 * Runs scene changes through an extra loading scene. GotoScene records the target and additively
 * loads the loading scene. That scene's LoadingScene object survives later loads and fades in. It
 * then loads a blank scene, waits, loads the target and fades out before destroying itself. The
 * static IsLoading blocks new requests until the fade-out callback clears it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class LoadingScene : MonoBehaviour
{
    // 读取场景的等待时间
    public static float sLoadingWait = 1;

    // 是否正在Loading
    public static bool IsLoading = false;

    private static string sCurScene = "TitleVideo";

    private static string sNextScene = string.Empty;

    // 真正用于实现转场动画的对象
    private LoadingFade mLoadingFadeFunction;


    /// <summary>
    /// 使用该loading脚本转场
    /// </summary>
    /// <param name="toSceneKey"></param>
    public static void GotoScene(string toSceneKey, string loadingSceneName = "LoadingScene", float loadingWait = 1f)
    {
        //如果不是在进loading就可以进行场景转换
        if (IsLoading == true)
        {
            // A request made during a transition is dropped, not queued.
            return;
        }

        sLoadingWait = loadingWait;
        sNextScene = toSceneKey;
        IsLoading = true;

        // 预加载好要嵌的Loading场景
        SceneManager.LoadSceneAsync(loadingSceneName, LoadSceneMode.Additive);
    }


    void Awake()
    {
        // The fade component must sit on this same GameObject, because Start calls FadeIn on it
        // directly.
        mLoadingFadeFunction = gameObject.GetComponent<LoadingFade>();
        if (mLoadingFadeFunction)
        {
            mLoadingFadeFunction.Init();
        }
        else
        {
            Debug.LogError("需要在此处挂上 LoadingFade 接口来实现切场景动画!");
        }
    }

    void Start()
    {
        //停止其他声音，比如已结算界面点击重试会出现怪音
        Common.StopSoundEffectExcept("Common:button");
        //离开场景不销毁
        DontDestroyOnLoad(this.gameObject);

        // LoadingBegin runs only from the fade-in callback, so the scene loads start once the
        // screen is covered.
        mLoadingFadeFunction.FadeIn(LoadingBegin);
    }


    protected void LoadingBegin()
    {
        StartCoroutine(LoadNextScene());
    }


    protected void LoadingEnd()
    {
        IsLoading = false;
        // Static fields belong to the class, not the destroyed object, so the assignment below
        // still takes effect.
        DestroyImmediate(gameObject, true);

        sCurScene = sNextScene;
    }

    // 加载下一个场景
    IEnumerator LoadNextScene()
    {
        // Single-mode loading unloads every other scene, including the previous one. This object
        // survives only because of DontDestroyOnLoad.
        yield return SceneManager.LoadSceneAsync("LoadingBlankScene");

        yield return new WaitForSeconds(sLoadingWait);

        yield return SceneManager.LoadSceneAsync(sNextScene);

        // The fade-out starts only after the target scene has finished loading.
        mLoadingFadeFunction.FadeOut(LoadingEnd);
    }


    protected bool ShouldDisplayVideoAds()
    {
        // Example: going to MainScene from any scene other than TitleVideo or MainPage returns
        // true; coming from either of those two returns false.
        if (sNextScene == "MainScene" && sCurScene != "TitleVideo" && sCurScene != "MainPage")
            return true;

        return false;
    }
}
