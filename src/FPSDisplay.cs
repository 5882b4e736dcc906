/*
 * Shows frame time and frame rate in a label across the top of the screen, with the font sized to
 * the screen height.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    private float deltaTime;

    void Update()
    {
        // Each frame moves this average 10% of the way toward the latest unscaled frame time, so
        // changes to Time.timeScale do not affect it.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.MiddleCenter;
        style.fontSize = h * 6 / 100;
        style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
        float msec = deltaTime * 1000.0f;
        // At 16.7 ms this shows about 60 fps.
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
