/*
 * Drives the main menu scene. Start reads saved progress, plays either the fade or the shutter
 * intro, and staggers the menu item animations. Play and Load Game run coroutines that hide the
 * menu, show the loading screen and start loading scene index 1 asynchronously; from then on,
 * Update copies the load progress onto the loading bar. A new game first erases all PlayerPrefs
 * and plays a story video for a fixed 50 seconds, and LSToMM can cancel it and restore the menu.
 * The remaining handlers toggle the shop, settings and graphics sub-panels, or start a separate
 * load of scene index 2 for the shops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public class MainMenuController : MonoBehaviour
{
    /// <summary>
    /// Read in Start: false plays the fade panel tween, and true hides the fade panel and opens the
    /// shutter instead.
    /// </summary>
    public static bool isGPtoMM;
    public static bool isGPtoLS;

    [Header ("==================== Data ====================")]
    public int LevelsUnlocked;

    [Header ("==================== MainMenu Panels/Items ====================")]
    public GameObject[] MMItems;
    public GameObject MMPanel;
    public Button loadGameBut;

    public GameObject NG_Splash;

    public GameObject loading;
    public loading loadingScript;

    public GameObject StoryVideo;
    public GameObject videoBlack;
    public GameObject warningPanel;
    public GameObject FadePanel;
    public GameObject ShutterParent;
    public AudioClip Button_Sound;

    [Header ("==================== Shop Panels ====================")]
    public GameObject ShopPanel;
    public Text currentCash;

    [Header ("==================== Settings Panel ====================")]
    public GameObject SettingsPanel;
    public GameObject Settings_Btn;

    [Header ("==================== Graphics Settings ====================")]
    public GameObject Graphics_Btn;
    public GameObject GraphicsPanel;
    public Button[] textureQuality;
    public Button[] shadowOnOff;
    public Button[] shadowResolution;
    public Button[] AA_OnOff;
    public Button[] reflectionResolution;

    [Header ("==================== Audio Settings ====================")]
    public GameObject Audio_Btn;

    public GameObject AudioPanel;
    public AudioSource bgMusic;

    [Header ("==================== Controls Settings ====================")]
    public GameObject Controls_Btn;

    public GameObject ControlsPanel;
    /// <summary>
    /// Copied each frame from loadingGameOperation.progress while loadingGame is true, in the range
    /// 0 to 1.
    /// </summary>
    private float loadingVal;
    /// <summary>
    /// Update reads loadingGameOperation only while this is true, so it must be set together with
    /// the operation.
    /// </summary>
    private bool loadingGame = false;
    private AsyncOperation loadingGameOperation;
    public ShaderVariantCollection shaderV;

    private void Start ()
    {
        // The menu coroutines wait with scaled WaitForSeconds, so a timeScale of 0 carried over
        // from gameplay would stall them.
        Time.timeScale=1; //time scale must be 1
        AnalyticsEvent.ScreenVisit("MainMenu");
        Debug.Log("MAIN MENU");

        // Load Game only becomes interactable here; otherwise it keeps the state it has in the
        // scene.
        if (PlayerPrefs.GetInt ("Level1CompletedOnce", 0) == 1) { loadGameBut.interactable = true; }


        LevelsUnlocked = PlayerPrefs.GetInt ("LevelsUnlocked", 1);
        currentCash.text = 8888888 + "$";
        if (!isGPtoMM) { ShutterParent.SetActive (false); FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation (); }
        else { FadePanel.SetActive (false); FadePanel.GetComponent<EasyTween> ().ChangeSetState (false); ShutterParent.GetComponent<ShutterParent> ().OpenCloseShutter (); }

        // Each item's PlayAnim is invoked by name after that item's own delay, so items with
        // different delays animate in sequence; renaming PlayAnim silently breaks this.
        for (int i = 0; i < MMItems.Length; i++) { MMItems [i].GetComponent<PlayUIAnim> ().Invoke ("PlayAnim", MMItems [i].GetComponent<PlayUIAnim> ().delay); }
        // Warming up the collection compiles its shader variants now, so they don't cause hitches
        // when first drawn.
        shaderV.WarmUp ();


        ConsoliAds.Instance.ShowInterstitial (0);
    }

    private void Update ()
    {
        if (loadingGame)
        {
            loadingVal = loadingGameOperation.progress;
            // For a progress of 0.45 the text reads "Loading 45%" and the fill is 0.45.
            loadingScript.loadingPercent.text = "Loading " + (loadingVal * 100f).ToString ("####") + "%";
            loadingScript.loadingbar.fillAmount = loadingVal;
        }
    }

    public void CheckWarning ()
    {
        // Starting a new game erases all PlayerPrefs, so with saved progress the warning panel is
        // shown instead; without saved progress PlayButton runs directly.
        if (PlayerPrefs.GetInt ("Level1CompletedOnce", 0) == 1)
        {
            warningPanel.SetActive (true);
        }
        else
        {
            PlayButton ();
        }
    }

    public void PlayButton ()
    {
        gameObject.GetComponent<AudioSource> ().PlayOneShot (Button_Sound);
        // Started by name so that LSToMM can stop it with StopCoroutine("MMToLS").
        StartCoroutine ("MMToLS");
        AnalyticsEvent.GameStart();
    }

    public void LoadGame ()
    {
        GetComponent<AudioSource> ().PlayOneShot (Button_Sound);
        StartCoroutine ("LoadGameTransition");
        AnalyticsEvent.ScreenVisit("LoadGame");
    }

    public void More ()
    {
        gameObject.GetComponent<AudioSource> ().PlayOneShot (Button_Sound);
    }

    public void Rate ()
    {
        gameObject.GetComponent<AudioSource> ().PlayOneShot (Button_Sound);
        Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.citygame");
    }

    public void PrivacyPolicy ()
    {
        gameObject.GetComponent<AudioSource> ().PlayOneShot (Button_Sound);
        Application.OpenURL ("https://privacy.example/policy.html");
    }

    /// <summary>
    /// Continues a saved game: replays the item animations, hides the menu, fades out and back in
    /// over one second, then shows the loading screen.
    /// </summary>
    public IEnumerator LoadGameTransition ()
    {
        for (int i = 0; i < MMItems.Length; i++) { MMItems [i].GetComponent<PlayUIAnim> ().Invoke ("PlayAnim", MMItems [i].GetComponent<PlayUIAnim> ().delay); }
        MMPanel.SetActive (false);
        bgMusic.Stop ();
        FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
        yield return new WaitForSeconds (1f);
        FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
        loading.SetActive (true);
        loading.GetComponent<loading> ().StartCoroutine ("LoadingBar");
        loading.GetComponent<loading> ().StartCoroutine ("LogoGlow", 1f);
        MMPanel.SetActive (false);


        loadingVal = 0f;
        // Stops the LoadingBar coroutine on loadingScript and resets the bar and text to zero, so
        // the bar then shows only the real async progress written in Update.
        loadingScript.StopCoroutine ("LoadingBar");
        loadingScript.loadingPercent.text = "Loading " + (loadingVal * 100f).ToString () + "%";
        loadingScript.loadingbar.fillAmount = loadingVal;

        yield return new WaitForSeconds (1f);
        // loadingGame is set in the same frame the operation is created, with no yield between, so
        // Update never reads an unassigned operation.
        loadingGame = true;
        loadingGameOperation = SceneManager.LoadSceneAsync (1);
        Debug.Log("ADS : loading 2");
        ConsoliAds.Instance.ShowInterstitial (2);
    }

    public IEnumerator MMToLS ()
    {
        // Deletes every saved key, including LevelsUnlocked and Level1CompletedOnce, so the new
        // game starts from default values.
        PlayerPrefs.DeleteAll ();
        for (int i = 0; i < MMItems.Length; i++) { MMItems [i].GetComponent<PlayUIAnim> ().Invoke ("PlayAnim", MMItems [i].GetComponent<PlayUIAnim> ().delay); }
        MMPanel.SetActive (false);
        bgMusic.Stop ();
        FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
        yield return new WaitForSeconds (0.5f);
        videoBlack.SetActive (true);
        // The VideoPlayer on this object starts behind the black screen half a second before
        // StoryVideo is shown.
        GetComponent<VideoPlayer> ().Play ();
        yield return new WaitForSeconds (0.5f);
        FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
        
        StoryVideo.SetActive (true);

        // The story runs for a fixed 50 seconds of scaled time, whatever the clip's length;
        // BackToMM can cut it short.
        yield return new WaitForSeconds (50f);

        FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
        yield return new WaitForSeconds (1f);
        FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();

        StoryVideo.SetActive (false);
        loading.SetActive (true);
        loading.GetComponent<loading> ().StartCoroutine ("LoadingBar");
        loading.GetComponent<loading> ().StartCoroutine ("LogoGlow", 1f);
        MMPanel.SetActive (false);


        loadingVal = 0f;
        loadingScript.StopCoroutine ("LoadingBar");
        loadingScript.loadingPercent.text = "Loading " + (loadingVal * 100f).ToString () + "%";
        loadingScript.loadingbar.fillAmount = loadingVal;

        yield return new WaitForSeconds (1f);
        loadingGame = true;
        loadingGameOperation = SceneManager.LoadSceneAsync (1);
        Debug.Log("ADS : loading 2");
        ConsoliAds.Instance.ShowInterstitial (2);
    }

    public void BackToMM ()
    {
        gameObject.GetComponent<AudioSource> ().PlayOneShot (Button_Sound);
        StartCoroutine ("LSToMM");
    }

    /// <summary>
    /// Stopping MMToLS by name works only because it was started by name.
    /// </summary>
    public IEnumerator LSToMM ()
    {
        StopCoroutine ("MMToLS");
        FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
        yield return new WaitForSeconds (0.5f);
        loading.SetActive (false);
        StoryVideo.SetActive (false);
        videoBlack.SetActive (false);
        yield return new WaitForSeconds (0.5f);
        FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
        MMPanel.SetActive (true);
        // Checked again here because the new-game path may have deleted the flag.
        loadGameBut.interactable = PlayerPrefs.GetInt ("Level1CompletedOnce", 0) == 1;
        bgMusic.Play ();
        for (int i = 0; i < MMItems.Length; i++) { MMItems [i].GetComponent<PlayUIAnim> ().Invoke ("PlayAnim", MMItems [i].GetComponent<PlayUIAnim> ().delay); }
    }

    /// <summary>
    /// Opening or closing settings always resets the sub-panels to Graphics, and the main menu
    /// panel shows only while settings are closed.
    /// </summary>
    public void Settings (bool val)
    {
        gameObject.GetComponent<AudioSource> ().PlayOneShot (Button_Sound);
        SettingsPanel.SetActive (val);
        Graphics_Btn.SetActive (true);
        Audio_Btn.SetActive (true);
        GraphicsPanel.SetActive (true);
        AudioPanel.SetActive (false);
        ControlsPanel.SetActive (false);
        MMPanel.SetActive (!val);
        if(val)AnalyticsEvent.ScreenVisit("Settings");

    }

    /// <summary>
    /// The menu is hidden right away and Quit is invoked by name 2 seconds after the interstitial
    /// request, so the method must keep the name Quit.
    /// </summary>
    public void CloseApp ()
    {
        gameObject.GetComponent<AudioSource> ().PlayOneShot (Button_Sound);
        MMPanel.SetActive (false);
        ConsoliAds.Instance.ShowInterstitial (7);
        Invoke ("Quit", 2f);
    }

    public void Quit ()
    {
        Application.Quit ();
    }

    public void InAppShop (bool val)
    {
        gameObject.GetComponent<AudioSource> ().PlayOneShot (Button_Sound);
        ShopPanel.SetActive (val);
        MMPanel.SetActive (!val);
        if(val)AnalyticsEvent.StoreOpened(StoreType.Soft);
    }

    public void OpenGraphicsPanel ()
    {
        gameObject.GetComponent<AudioSource> ().PlayOneShot (Button_Sound);
        AudioPanel.SetActive (false);
        ControlsPanel.SetActive (false);
        GraphicsPanel.SetActive (true);
    }

    public void OpenAudioPanel ()
    {
        gameObject.GetComponent<AudioSource> ().PlayOneShot (Button_Sound);
        GraphicsPanel.SetActive (false);
        ControlsPanel.SetActive (false);
        AudioPanel.SetActive (true);
    }

    public void OpenControlsPanel ()
    {
        gameObject.GetComponent<AudioSource> ().PlayOneShot (Button_Sound);
        GraphicsPanel.SetActive (false);
        AudioPanel.SetActive (false);
        ControlsPanel.SetActive (true);
    }

    #region Graphics
    /// <summary>
    /// The five setters below work alike: every button in the group becomes interactable, then the
    /// one at val is disabled to mark it as selected. With three buttons and val 1, buttons 0 and 2
    /// stay clickable; a val outside the array throws.
    /// </summary>
    public void SetTextureQuality (int val)
    {
        for (int i = 0; i < textureQuality.Length; i++)
        {
            textureQuality [i].interactable = true;
        }

        textureQuality [val].interactable = false;
    }

    public void SetShadowsOnOff (int val)
    {
        for (int i = 0; i < shadowOnOff.Length; i++)
        {
            shadowOnOff [i].interactable = true;
        }

        shadowOnOff [val].interactable = false;
    }

    public void SetShadowsQuality (int val)
    {
        for (int i = 0; i < shadowResolution.Length; i++)
        {
            shadowResolution [i].interactable = true;
        }

        shadowResolution [val].interactable = false;
    }

    public void SetAA (int val)
    {
        for (int i = 0; i < AA_OnOff.Length; i++)
        {
            AA_OnOff [i].interactable = true;
        }

        AA_OnOff [val].interactable = false;
    }

    public void SetReflectionQuality (int val)
    {
        for (int i = 0; i < reflectionResolution.Length; i++)
        {
            reflectionResolution [i].interactable = true;
        }

        reflectionResolution [val].interactable = false;
    }
    #endregion

    public void ShowCurrentAmount () { currentCash.text = 88888888 + "$"; }

    /// <summary>
    /// Only "clothshop" and "gunshop" set the static targets, and any other name leaves them
    /// unchanged. Scene index 2 then loads without loadingGame being set, so Update does not drive
    /// this bar.
    /// </summary>
    public void TakemetoThisShop (string shopName)
    {
        if (shopName == "clothshop")
        {
            StoresFromMenu.Takemeto = "clothshop";
            StoresFromMenu.IamCommingFrom = "menuscene";
        }

        else if (shopName == "gunshop")
        {
            StoresFromMenu.Takemeto = "gunshop";
            StoresFromMenu.IamCommingFrom = "menuscene";
        }

        loading.SetActive (true);
        loading.GetComponent<loading> ().StartCoroutine ("LoadingBar");
        loading.GetComponent<loading> ().StartCoroutine ("LogoGlow", 1f);
        SceneManager.LoadSceneAsync (2);
    }
}
