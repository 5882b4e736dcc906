/*
 * Applies and saves graphics options. Awake loads saved values from PlayerPrefs, and
 * SetAllGraphicSettings passes them through the individual setters. Each setter updates Unity's
 * QualitySettings where it handles that option, writes the value back to PlayerPrefs and forwards
 * it to the MainMenuController in mc. On devices whose system memory is at or below
 * ConstantCloths.RamForLowEnd, the saved choices are replaced by a fixed low preset, and that
 * preset is saved in their place. Every setter dereferences mc, so it must be assigned before
 * Awake runs.
 */
using UnityEngine;

public class GraphicsSettings : MonoBehaviour
{
    /// <summary>
    /// These fields hold the current choice for each option, loaded in Awake and rewritten by the
    /// setters; shadowOnOff is 0 or 1 and shadowResolution is 0 to 2.
    /// </summary>
    public int shadowOnOff = 0;
    public int textureQuality = 0;
    public int shadowResolution = 0;
    public int antialiasing = 0;
    public int reflectionQuality = 0;
    public MainMenuController mc;
    float _f_LowResFactor = 1.875f;
    float _f_MediumResFactor = 1.5f;
    float _f_HighResFactor = (4.0f / 3.0f);
    private void Awake()
    {
        // The screen size is recorded only on the first launch, before any resolution change, so
        // later runs keep the size the device started with.
        if (PlayerPrefs.HasKey("ActualScreenWidth") == false)
        {
            PlayerPrefs.SetInt("ActualScreenWidth", Screen.width);
            PlayerPrefs.SetInt("ActualScreenHeigth", Screen.height);
        }
        textureQuality = PlayerPrefs.GetInt("TextureQuality", 0);
        shadowOnOff = PlayerPrefs.GetInt("ShadowOnOff", 0);
        shadowResolution = PlayerPrefs.GetInt("ShadowRes", 0);
        antialiasing = PlayerPrefs.GetInt("Antialiasing", 0);
        // Reflection quality defaults to 1 when nothing is saved, while the other options default
        // to 0.
        reflectionQuality = PlayerPrefs.GetInt("ReflectionQuality", 1);
         SetAllGraphicSettings();
    }
    
    public  void SetAllGraphicSettings()
    {
        // In the low-end branch the setters also overwrite the saved values with texture 2,
        // shadows off and shadow resolution 0. SetReflectionsResolution is not called here, so
        // reflectionQuality keeps whatever Awake loaded.
        if (SystemInfo.systemMemorySize <= ConstantCloths.RamForLowEnd)
        {
            SetTextureQuality(2);
            SetShadows(0);
            SetShadowResolution(0);
            SetAA(0);
            ScreenResolution(0);
        }
        else
        {
            SetTextureQuality(textureQuality);
            SetShadows(shadowOnOff);
            SetShadowResolution(shadowResolution);
            SetAA(antialiasing);
            SetReflectionsResolution(reflectionQuality);
            
        }
         
    }

    public void SetTextureQuality(int val)
    {
        // masterTextureLimit drops mip levels: 0 is full resolution, 1 is half and 2 is quarter.
        // Anisotropic filtering is therefore enabled only at full texture resolution.
        QualitySettings.masterTextureLimit = val;
        textureQuality = val;
        if (val == 0)
        {
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
        }
        else
        {
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
        }
        PlayerPrefs.SetInt("TextureQuality", textureQuality);
        mc.SetTextureQuality(val);
    }

    public void SetShadows(int val)
    {
        // Only 0 and 1 are recognised; any other value leaves the shadows, the saved value and mc
        // unchanged.
        if (val == 0)
        {
            QualitySettings.shadows = ShadowQuality.Disable;
            shadowOnOff = 0;
            PlayerPrefs.SetInt("ShadowOnOff", shadowOnOff);
            mc.SetShadowsOnOff(val);
            
        }
        if (val == 1)
        {
            shadowOnOff = 1;
            QualitySettings.shadows = ShadowQuality.All;
            PlayerPrefs.SetInt("ShadowOnOff", shadowOnOff);
            mc.SetShadowsOnOff(val);
           
        }
    }

    public void SetShadowResolution(int val)
    {
        
        // 0 maps to Medium, 1 to High and 2 to VeryHigh; other values are ignored.
        if (val == 0)
        {
            QualitySettings.shadowResolution = ShadowResolution.Medium;
            shadowResolution = 0;
            PlayerPrefs.SetInt("ShadowRes", shadowResolution);
            mc.SetShadowsQuality(val);
        }
        if (val == 1)
        {
                 
                QualitySettings.shadowResolution = ShadowResolution.High;
                shadowResolution = 1;
                PlayerPrefs.SetInt("ShadowRes", shadowResolution);
                mc.SetShadowsQuality(val);
        }
        if (val == 2)
        {
           
                QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
                shadowResolution = 2;
                PlayerPrefs.SetInt("ShadowRes", shadowResolution);
                mc.SetShadowsQuality(val);
        }
    }

    public  void ScreenResolution(int val)
    {
        Debug.Log("setting resolution");
        // 0, 1 and 2 select heights of 576, 720 and 1080; any other value only logs the message.
        if (val == 0)
        {

            SetScreenResolutionZ(576);
        }
        else if (val == 1)
        {
            SetScreenResolutionZ(720);
        }
        else if (val == 2)
        {
            SetScreenResolutionZ(1080);
        }
    }

    public void SetAA(int val)
    {
        // Only the value is stored and forwarded to mc; no QualitySettings property is changed
        // here.
        antialiasing = val;

       
        PlayerPrefs.SetInt("Antialiasing", antialiasing);
        mc.SetAA(val);
    }

    public void SetReflectionsResolution(int val)
    {
        // As with SetAA, the value is only saved and forwarded; it does not touch QualitySettings.
        reflectionQuality = val;


        PlayerPrefs.SetInt("ReflectionQuality", reflectionQuality);
        mc.SetReflectionQuality(val);
    }


    public static void SetScreenResolutionZ(int newHeight)
    {
       
        // The width keeps the current screen's aspect ratio. For example, on a 1920x1080 screen a
        // height of 720 gives 1.777… × 720 = 1280, so the result is 1280x720 in fullscreen. The
        // cast truncates any fractional width.
        float _f_AspectRatio = (float)Screen.width / (float)Screen.height;
        
        Vector2 v2_Size = new Vector2((int)(newHeight * _f_AspectRatio), newHeight);

        print(v2_Size);
        Screen.SetResolution((int)(v2_Size.x), (int)(v2_Size.y), true);
    }

}
