/*
 * Each time the object is enabled, types the story string into the attached Text one character at
 * a time while a typing sound plays. It also sets greyscale mode 0 on whichever camera is active
 * and turns on blur for both cameras.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// this script only attached to UI Text Component...
/// </summary>
/// 
public class AutoType : MonoBehaviour
{
    public string story;
    public UIController uic;
   
    void OnEnable()
    {
        // Clearing first means a re-enable restarts the text instead of appending to what was
        // typed before.
        GetComponent<Text>().text = string.Empty;
        StartCoroutine("PlayText");


    }

    public IEnumerator PlayText()
    {

        uic.typeConvo.Play();
        if (uic.gm.player_Cam.activeInHierarchy)
        {
            uic.gm.player_Cam.GetComponent<explicitchanger>().GreyScaleColorOnOff(0);
        }
        if (uic.gm.FPS_Cam.activeInHierarchy)
        {
            uic.gm.FPS_Cam.GetComponent<explicitchanger>().GreyScaleColorOnOff(0);
        }
        uic.gm.FPS_Cam.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
        uic.gm.player_Cam.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;


        foreach (char c in story)
        {
            GetComponent<Text>().text += c;
            // The realtime wait keeps typing while Time.timeScale is zero; a 50-character story
            // takes about one second.
            yield return new WaitForSecondsRealtime(0.02f);

        }
        uic.typeConvo.Stop();
    }

}
