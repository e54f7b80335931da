using UnityEngine;

/// <summary>
/// The transition that LoadingScene plays around a scene change: FadeIn covers the screen and
/// FadeOut uncovers it, each calling back once it is done. Init runs first.
/// </summary>
public abstract class LoadingFade : MonoBehaviour
{
    public abstract void Init();

    public abstract void FadeIn(ED_Void callback);

    public abstract void FadeOut(ED_Void callback);
}
