/*
 * Gives a UI button a press effect: Start registers a click listener, and each click then plays an
 * animation, a shared sound, or both, as the two flags allow.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonEffect : MonoBehaviour
{
    public bool NeedSoundEffect = true;
    public bool NeedAnimation = true;

    // Use this for initialization
    void Start()
    {
        Button lButton = gameObject.GetComponent<Button>();
        if (lButton != null)
        {
            lButton.onClick.AddListener(OnButtonEffect);
        }
    }

    void OnButtonEffect()
    {
        if(NeedAnimation)
        {
            Animation lAnimation = gameObject.GetComponent<Animation>();
            // The Animation component and its loaded clip are created on the first animated click
            // only and reused on later clicks.
            if(lAnimation == null)
            {
                lAnimation = gameObject.AddComponent<Animation>();
                lAnimation.clip = GameObject.Instantiate(Resources.Load("Animation/Button")) as AnimationClip;
                lAnimation.AddClip(lAnimation.clip, "Button(Clone)");
            }
            lAnimation.Play();
        }
        if(NeedSoundEffect)
        {
            Common.PlaySoundEffect("Common:button");
        }
    }
}
