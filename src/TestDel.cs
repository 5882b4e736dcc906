/*
 * Shows RAM, battery level, screen resolution and the master texture limit in Text fields each
 * time the object is enabled. It provides button handlers that clear the asset cache, change the
 * texture limit and rescale the rendering resolution. Each handler writes the new value back to
 * its field.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestDel : MonoBehaviour {


    public Text _txtRam;
    public Text _txtBattery;
    public Text _txtAndroidVersion;


    public Text _ScreenResolution;
    public Text _TextureQuality;
    float _f_LowResFactor = 1.875f;
    float _f_MediumResFactor = 1.5f;
    float _f_HighResFactor = 1.3333333f;

    private void OnEnable()
    {
        // systemMemorySize is in megabytes; batteryLevel runs from 0 to 1, or is -1 when the level
        // is unavailable.
        _txtRam.text = "RAM: " + SystemInfo.systemMemorySize.ToString();
        _txtBattery.text = "Btry : " + SystemInfo.batteryLevel.ToString();
        DebugStats();
    }
    void DebugStats()
    {
      
        // Resolutions
        _ScreenResolution.text = (Screen.currentResolution).ToString();
        // Texture Quality
        _TextureQuality.text = QualitySettings.masterTextureLimit.ToString();

    }
    public void ClearingCache()
    {
        Caching.ClearCache();
    }
    #region TEXTURE QUALITY
    public void textureQualityDefault()
    {
        // masterTextureLimit drops that many mip levels: 0 is full size, 1 is half and 2 is a
        // quarter.
        QualitySettings.masterTextureLimit = 0;
        _TextureQuality.text = QualitySettings.masterTextureLimit.ToString();
    }
    public void textureQualitylow()
    {
        QualitySettings.masterTextureLimit = 1;
        _TextureQuality.text = QualitySettings.masterTextureLimit.ToString();
    }
    public void textureQualityVerylow()
    {
        QualitySettings.masterTextureLimit = 2;
        _TextureQuality.text = QualitySettings.masterTextureLimit.ToString();
    }
    #endregion
    #region RESOLUTIONS
    public void SetHighRes()
    {
        SetScreenResolutionZ(1080);
        Debug.Log(Screen.currentResolution.ToString());
        _ScreenResolution.text = (Screen.currentResolution).ToString();
    }
    public void SetMidRes()
    {
        SetScreenResolutionZ(720);
        Debug.Log(Screen.currentResolution.ToString());
        _ScreenResolution.text = (Screen.currentResolution).ToString();
    }
    public void SetLowRes()
    {
        SetScreenResolutionZ(576);
        Debug.Log(Screen.currentResolution.ToString());
        _ScreenResolution.text = (Screen.currentResolution).ToString();
    }
    #endregion
    /// <summary>
    /// Keeps the current aspect ratio by scaling the width from the requested height, with the
    /// width truncated to an integer. For example, a 1920x1080 screen has an aspect of about
    /// 1.7778, so a height of 720 gives 1280x720.
    /// </summary>
    public static void SetScreenResolutionZ(int newHeight)
    {
        float aspDevice = (float)Screen.width / Screen.height;
        Vector2 newValue = new Vector2((int)(newHeight * aspDevice), newHeight);
        print(newValue);
        // Fullscreen is always requested, whatever the current mode.
        Screen.SetResolution((int)newValue.x, (int)newValue.y, true);
    }
}
