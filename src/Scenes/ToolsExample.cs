using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host of the ToolsExample scene: it calls the jobs of template components that nothing in
/// the game calls. Each Button under its object runs the method named like the button.
/// </summary>
public class ToolsExample : MonoBehaviour
{
    public string nextScene = "ToolsExample";
    public string splashPath = "Splash";

    void Awake()
    {
        foreach (Button button in GetComponentsInChildren<Button>())
        {
            string job = button.name;
            button.onClick.AddListener(() => SendMessage(job));
        }
    }

    void GotoFade()
    {
        LoadingScene.GotoScene(nextScene);
    }

    void GotoSpine()
    {
        LoadingScene.GotoScene(nextScene, "LoadingAnimationScene");
    }

    void Snapshot()
    {
        WSnapshot.Current.ShowSnapshot(GameUtils.CaptureScreen());
    }

    void SplashShow()
    {
        StaticSplash.Show(splashPath);
    }

    void SplashHide()
    {
        StaticSplash.Hide();
    }
}
