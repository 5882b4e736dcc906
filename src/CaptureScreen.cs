/*
 * Pressing K saves a screenshot at four times screen resolution, numbered from a counter kept in
 * PlayerPrefs across sessions.
 */
using UnityEngine;

public class CaptureScreen : MonoBehaviour {

    int num;
    void Start()
    {
        num = PlayerPrefs.GetInt("Screenshot", 1);
    }
	void Update ()
    {
		if(Input.GetKeyDown(KeyCode.K))
        {
            ScreenCapture.CaptureScreenshot("Screenshot" + num++ + ".png", 4);
            PlayerPrefs.SetInt("Screenshot", num);
        }
	}
}
