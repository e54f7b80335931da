/*
 * Draws frame time and FPS in the top-left corner from an exponentially smoothed frame time.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;

    void Update()
    {
        // Moves the average 10% toward each unscaled frame time, so changes to timeScale don't
        // affect it.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;
        GUIStyle style = new GUIStyle();

        // Integer arithmetic: on a 1080-pixel-high screen the label is 1080*2/100*2 = 42 pixels.
        Rect rect = new Rect(0, 0, w, h * 2 / 100 * 2);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100 * 2;
        style.normal.textColor = Color.yellow;
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
