/*
 * Drives the gameplay scene's on-screen flow: the opening sequence, pause, world map, hints, the
 * level-complete and level-failed screens, and the scene changes that follow them. Start launches
 * the StartingShashka coroutine, which picks one of three openings from
 * GameManager.currentActiveLevel and whether that mission has an intro cutscene. Pause, map and
 * hint methods freeze play by setting Time.timeScale to 0, so the coroutines that run on those
 * screens wait with WaitForSecondsRealtime. The pause and end screens follow one pattern: hide
 * controls and minimap, turn on grey-scale and blur on the cameras, then show a panel. ResumeGame
 * undoes the pause half of that pattern.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class UIController : MonoBehaviour {
    /// <summary>
    /// Scene GameManager; nearly every method reaches cameras, player, inventory and missions
    /// through it, and Awake already reads it, so it must be assigned in the scene.
    /// </summary>
    public GameManager gm;

    [Header("==================== Controls UI ====================")]
    public GameObject controls;
    public GameObject InGameUI;
    public GameObject vehicleControls;
    public GameObject jetskiControls;
    /// <summary>
    /// Static, so the chosen drive input is shared by every UIController and keeps its value across
    /// scene loads; ChangeDriveInput flips it.
    /// </summary>
    public static bool isSteering;
    public GameObject EnterCarDoor_UI;
    public GameObject ExitCarDoor_UI;
    public GameObject CrossHair;
    /// <summary>
    /// Its value is copied straight into the world-map camera's orthographic size by ZoomWorldMap.
    /// </summary>
    public Slider WorldMapSlider;

    [Header("==================== Important Panels ====================")]
    public GameObject Tutorial_Intro_Panel;
    public GameObject LevelCompletePanel;
    public GameObject LevelFailedPanel;
    public GameObject PausePanel;
    public GameObject PauseButton;
    public GameObject PointOfObjPanel;
    public GameObject ShopPanel;
    public GameObject CameraMove;
    public GameObject FadePanel;
    public GameObject ShutterParent;
    public GameObject ShortOfMoneyPanel;
    public EasyTween CarBloodPanel;

    public GameObject loading;
    public GameObject WorldMap;
    public Text levelTitle;
    public GameObject blockedAreaText;
    public GameObject CutSceneUI_Holder;

    public GameObject rewardedPanel;
    public GameObject clothPanel;
    public GameObject rewardATMPanel,dinerPanel;
    public GameObject rewardBox;
    public Text wastedText,rewardText,mc_titleText;
    public GameObject fps_beta;

    public GameObject insufficientResourcesPanel;
    public Text insufficientResourcesPanelText;

    [Header("==================== Characters Images ====================")]
    public Sprite ToniChar;
    public Sprite VascoChar;
    public Sprite Thomas;
    public Sprite Police;
    public Image charImage_Toni;
    public Image charImage_Others;
    public Image ToniConvoCloud;
    public Image OtherConvoCloud;
    public Text Toni_Convo;
    public Text Others_Convo;
    public AudioSource typeConvo;

    [Header("==================== Mission Summary Panels ====================")]
    public GameObject SummaryPointUI;
    public Text SummaryPointText;

    [Header("==================== Discrete Mechanics Data ====================")]
    public Image FelonyStarsFill;
    public GameObject cash_text_UI;
    public GameObject lockPick_Count_UI;
    public Text throw_Count_UI, gunAmmo_Count_UI;

    [Header("==================== Inventory UI ====================")]
    public Image[] Detail_Section;
    public Sprite noWeaponImage;
    public AudioClip buttonPress;

    [Header("================= NEW WEAPON SYSTEM =================")]
    public PlayerWeaponButtonManager PWBM;
    public RectTransform weaponWheel;
    public weaponSelector_UI WeaponSelector;

    [Header("================= HINTS UI =================")]
    public GameObject HintMainPanel;
    public GameObject HintFade, HintWeaponWheel, HintCar, HintMinimap;

    /// <summary>
    /// When gm.GameVideoMode is set, the controls stay active but a new CanvasGroup with alpha 0
    /// makes them invisible, and the player's first joystick stick is told to override its colours.
    /// </summary>
    void Awake()
    {
        if (gm.GameVideoMode)
        {
            controls.AddComponent<CanvasGroup>().alpha = 0;
            gm.playerObject.GetComponent<Invector.CharacterController.vTopDownController>().joystick.sticks[0].overrideColors = true;
        }
    }

    void Start()
    {
        // Time.timeScale persists across scene loads and several methods here set it to 0, so each
        // scene start restores normal speed.
        Time.timeScale = 1;
        // Level 0 is the open world and missions are stored from index 0, so level 1 reads
        // allMissions[0]; at level 0 the title is left unchanged.
        if(GameManager.currentActiveLevel>0)
        levelTitle.text = gm.allMissions[GameManager.currentActiveLevel - 1].LevelTitle;
        // SingleOrDefault throws if the inventory holds more than one Cash entry; the amount is
        // shown after a dollar sign.
        cash_text_UI.GetComponent<Text>().text = "$" + gm.playerInventory.SingleOrDefault(x => x.resourceName == GameManager.ResourceType.Cash).resourceValue;
        StartCoroutine("StartingShashka");
        Cursor.visible = true;
    }
    public System.Collections.IEnumerator StartingShashka()
    {
        // The story intro plays only while this PlayerPrefs flag is 0, and the flag is set to 1
        // only after the full wait, so leaving the scene earlier shows it again next time.
        if (PlayerPrefs.GetInt("StoryVideoDisplayed", 0) == 0)
        {
            gm.wm.BG_Music.Stop();
            Debug.Log("Is Video Played : " + PlayerPrefs.GetInt("StoryVideoDisplayed", 0));
            for (int i = 0; i < gm.currentLevelManager.Intro_CutScenes.Length; i++)
            {
                gm.currentLevelManager.Intro_CutScenes[i].SetActive(true);
            }
            // Scaled time; Start has just set timeScale to 1, so this runs as 83 real seconds
            // unless the game is paused meanwhile.
            yield return new WaitForSeconds(83f);
            for (int i = 0; i < gm.currentLevelManager.Intro_CutScenes.Length; i++)
            {
                gm.currentLevelManager.Intro_CutScenes[i].SetActive(false);
            }
            PlayerPrefs.SetInt("StoryVideoDisplayed", 1);
            gm.wm.BG_Music.Play();
        }
        // Because && binds tighter than ||, this reads as (mission level without an intro
        // cutscene) or (level 0, the open world); the else-if takes mission levels whose mission
        // has one.
        if (GameManager.currentActiveLevel > 0 && gm.allMissions[GameManager.currentActiveLevel - 1].hasIntroCutscene == false || GameManager.currentActiveLevel == 0)
        {
            if (GameManager.currentActiveLevel > 0)
            {
                CutSceneUI_Holder.SetActive(false);
                yield return new WaitForSecondsRealtime(3f);
                ShutterParent.GetComponent<ShutterParent>().OpenCloseShutter();
                // The player camera and its first child camera are switched on only after the
                // 3-second wait, once the shutter has started opening.
                gm.player_Cam.GetComponent<Camera>().enabled = true;
                gm.player_Cam.transform.GetChild(0).GetComponent<Camera>().enabled = true;
                Tutorial_Intro_Panel.SetActive(true);
                yield return new WaitForSecondsRealtime(1.5f);
                ShutterParent.SetActive(false);
            }
            else
            {
                CutSceneUI_Holder.SetActive(false);
                loading.SetActive(false);
                yield return new WaitForSecondsRealtime(3f);
                ShutterParent.GetComponent<ShutterParent>().OpenCloseShutter();
                gm.player_Cam.GetComponent<Camera>().enabled = true;
                gm.player_Cam.transform.GetChild(0).GetComponent<Camera>().enabled = true;
                Tutorial_Intro_Panel.SetActive(true);
                yield return new WaitForSecondsRealtime(1.5f);
                ShutterParent.SetActive(false);
                // Only the open-world start reports a level-start analytics event here.
                AnalyticsEvent.LevelStart("OpenWorld_Started");
            }
        }
        else if (GameManager.currentActiveLevel > 0 && gm.allMissions[GameManager.currentActiveLevel - 1].hasIntroCutscene)
        {
            // The intro-cutscene path leaves the player cameras and tutorial panel untouched and,
            // after opening the shutter, hands control to the mission's StartCutScenes(0).
            CutSceneUI_Holder.SetActive(true);
            yield return new WaitForSecondsRealtime(3f);
            CutSceneUI_Holder.transform.GetChild(0).gameObject.SetActive(true);
            ShutterParent.GetComponent<ShutterParent>().OpenCloseShutter();
            gm.allMissions[GameManager.currentActiveLevel - 1].StartCutScenes(0);
        }
    }
    public void ZoomWorldMap()
    {
        gm.WorldMapCam.orthographicSize = WorldMapSlider.value;
    }
    public void PauseGame()
    {
        // Gameplay is frozen through timeScale and the player input's PauseGame(0); grey-scale 0
        // is sent only to cameras that are active now, and ResumeGame sends 1 to the same ones.
        controls.SetActive(false);
        PointOfObjPanel.SetActive(false);
        Time.timeScale = 0;

        gm.playerObject.GetComponent<vThirdPersonInput>().PauseGame(0);
        if (gm.player_Cam.activeInHierarchy)
            gm.player_Cam.GetComponent<explicitchanger>().GreyScaleColorOnOff(0);

        if (gm.FPS_Cam.activeInHierarchy)
            gm.FPS_Cam.GetComponent<explicitchanger>().GreyScaleColorOnOff(0);

        // Both the minimap camera object and its GUIManager are switched off; ResumeGame turns
        // both back on.
        gm.minimapCam.SetActive(false);

        gm.minimapCam.GetComponent<GUIManager>().enabled = false;

        // The car camera's listener is turned off, presumably so two audio listeners are not
        // active together. The blur is switched on whether or not a car camera exists, as
        // ResumeGame switches it off every time.
        if (gm.car_Cam != null)
        {
            gm.car_Cam.GetComponentInChildren<AudioListener>(true).enabled = false;
            if (gm.car_Cam.activeInHierarchy)
                gm.car_Cam.GetComponentInChildren<explicitchanger>().GreyScaleColorOnOff(0);
        }
        gm.player_Cam.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
        gm.FPS_Cam.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;

        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        PausePanel.SetActive(true);
        AnalyticsEvent.ScreenVisit("PauseScreen_Open");
        Debug.Log("ADS : Pause");
        // An interstitial and a large banner are requested on every pause; ResumeGame hides the
        // banner.
        ConsoliAds.Instance.ShowInterstitial(3);
        AdsManager.instance.ShowAdmobBannerLarge();
    }
    public void OpenCloseWorldMap(bool val)
    {
        WorldMap.gameObject.SetActive(val);
        gm.minimapCam.SetActive(!val);
        PointOfObjPanel.SetActive(!val);
        gm.WorldMapCam.gameObject.SetActive(val);
        // The map camera is re-centred over the player's x and z, with y 0, on each call, opening
        // or closing.
        gm.WorldMapCam.transform.position = new Vector3(gm.player.transform.position.x, 0, gm.player.transform.position.z);
        controls.SetActive(!val);
        // Opening the map sets time to 0 and closing it sets 1, whatever the time scale was
        // before.
        if (val)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
        if (val)
        {
            AnalyticsEvent.ScreenVisit("OpenWorldScreen_Open");
        }
        else
        {
            AnalyticsEvent.ScreenVisit("OpenWorldScreen_Close");
        }
    }
    /// <summary>
    /// Mirrors PauseGame step by step: controls, objective panel, time scale, input, grey-scale,
    /// minimap, car listener and blur are restored, then the large banner is hidden.
    /// </summary>
    public void ResumeGame()
    {
        controls.SetActive(true);
        PointOfObjPanel.SetActive(true);
        Time.timeScale = 1;
        gm.playerObject.GetComponent<vThirdPersonInput>().PauseGame(1);
        if (gm.player_Cam.activeInHierarchy)
            gm.player_Cam.GetComponent<explicitchanger>().GreyScaleColorOnOff(1);
        if (gm.FPS_Cam.activeInHierarchy)
            gm.FPS_Cam.GetComponent<explicitchanger>().GreyScaleColorOnOff(1);
        if (gm.car_Cam != null && gm.car_Cam.activeInHierarchy)
            gm.car_Cam.GetComponentInChildren<explicitchanger>().GreyScaleColorOnOff(1);
        gm.minimapCam.SetActive(true);
        gm.minimapCam.GetComponent<GUIManager>().enabled = true;
        if (gm.car_Cam != null)
        {
            gm.car_Cam.GetComponentInChildren<AudioListener>(true).enabled = true;
            if (gm.car_Cam.activeInHierarchy)
                gm.car_Cam.GetComponentInChildren<explicitchanger>().GreyScaleColorOnOff(1);
        }
        gm.player_Cam.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;
        gm.FPS_Cam.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;

        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        PausePanel.SetActive(false);
        AdsManager.instance.hidebannerLarge();
        AnalyticsEvent.ScreenVisit("PauseScreen_Close");
    }
    /// <summary>
    /// Hides every gameplay and shop panel so only the completion screen remains; time is not
    /// paused here, and the panel appears after a half-second realtime delay.
    /// </summary>
    public void LevelComplete()
    {
        if (gm.player_Cam.activeInHierarchy)
            gm.player_Cam.GetComponent<explicitchanger>().GreyScaleColorOnOff(0);
        if (gm.FPS_Cam.activeInHierarchy)
            gm.FPS_Cam.GetComponent<explicitchanger>().GreyScaleColorOnOff(0);
        gm.player_Cam.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
        gm.FPS_Cam.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
        InGameUI.SetActive(false);
        vehicleControls.SetActive(false);
        controls.SetActive(false);
        ShopPanel.SetActive(false);
        rewardATMPanel.SetActive(false);
        rewardedPanel.SetActive(false);
        clothPanel.SetActive(false);
        dinerPanel.SetActive(false);
        PointOfObjPanel.SetActive(false);

        gm.minimapCam.SetActive(false);
        gm.minimapCam.GetComponent<GUIManager>().enabled = false;
        StartCoroutine("LevelCompletePanelShow");
    }
    public IEnumerator LevelCompletePanelShow()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        mc_titleText.gameObject.SetActive(false);
        rewardText.gameObject.SetActive(true);
        LevelCompletePanel.SetActive(true);
        rewardText.gameObject.SetActive(true);
        // Unlock progress only moves forward and stops at 12: with LevelsUnlocked 3, finishing
        // level 3 stores 4; replaying level 2 leaves 3; finishing level 12 stores nothing. An
        // unset key reads 0.
        if (PlayerPrefs.GetInt("LevelsUnlocked") <= GameManager.currentActiveLevel && GameManager.currentActiveLevel < 12)
        {
            PlayerPrefs.SetInt("LevelsUnlocked", GameManager.currentActiveLevel + 1);
        }
        SC_Manager.SC_Instance.RateUsPanelEvent();
    }

    /// <summary>
    /// Unlike PauseGame, this also turns on the car camera's own blur and stops camera shake on the
    /// player camera; nothing here restores them, as the screen only leads to a scene change.
    /// </summary>
    public void LevelFailed()
    {
        InGameUI.SetActive(false);
        vehicleControls.SetActive(false);
        PointOfObjPanel.SetActive(false);
        rewardedPanel.SetActive(false);
        rewardATMPanel.SetActive(false);
        clothPanel.SetActive(false);
        dinerPanel.SetActive(false);
        gm.minimapCam.SetActive(false);
        gm.minimapCam.GetComponent<GUIManager>().enabled = false;
        LevelFailedPanel.SetActive(true);
        if (gm.car_Cam != null)
            gm.car_Cam.GetComponentInChildren<AudioListener>(true).enabled = false;
        if (gm.player_Cam.activeInHierarchy)
            gm.player_Cam.GetComponent<explicitchanger>().GreyScaleColorOnOff(0);
        if (gm.FPS_Cam.activeInHierarchy)
            gm.FPS_Cam.GetComponent<explicitchanger>().GreyScaleColorOnOff(0);
        gm.FPS_Cam.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
        gm.player_Cam.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
        if (gm.car_Cam != null && gm.car_Cam.activeInHierarchy)
            gm.car_Cam.GetComponentInChildren<explicitchanger>().GreyScaleColorOnOff(0);
        if (gm.car_Cam != null)
            gm.car_Cam.GetComponentInChildren<UnityStandardAssets.ImageEffects.BlurOptimized>(true).enabled = true;
        gm.player_Cam.GetComponent<HDK_CameraShake>().enabled = false;
        // Analytics get the mission title on mission levels and a fixed open-world label at level
        // 0.
        if (GameManager.currentActiveLevel > 0)
        {
            AnalyticsEvent.LevelFail(gm.allMissions[GameManager.currentActiveLevel - 1].LevelTitle);
        }else
            AnalyticsEvent.LevelFail("OpenWorld_Failed");
        Debug.Log("ADS : level failed");
        ConsoliAds.Instance.ShowInterstitial(5);

        AdsManager.instance.ShowAdmobBannerLarge();
    }
    public void LoadNextLevel()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        // Build index 10 goes through GameFinishLoading, which sets isGPtoMM; every other scene
        // goes through Loading, which sets isGPtoLS. Both load scene 0, so only that static flag
        // differs.
        if (SceneManager.GetActiveScene().buildIndex == 10)
        {
            StartCoroutine("GameFinishLoading");
        }
        else StartCoroutine("Loading");
    }
    public IEnumerator Loading()
    {
        // The fade runs on unscaled time for 1 second, and the 2-second realtime wait lets it
        // finish even while time is paused.
        FadePanel.GetComponent<EasyTween>().SetUnscaledTimeAnimation(true);
        FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(1f);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSecondsRealtime(2f);
        MainMenuController.isGPtoLS = true;
        SceneManager.LoadScene(0);
    }
    public IEnumerator GameFinishLoading()
    {
        FadePanel.GetComponent<EasyTween>().SetUnscaledTimeAnimation(true);
        FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(1f);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSecondsRealtime(2f);
        MainMenuController.isGPtoMM = true;
        SceneManager.LoadScene(0);
    }
    public void ContinueLC()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        LevelCompletePanel.SetActive(false);
        StartCoroutine("ContinueLCLoading");
    }
    /// <summary>
    /// Setting currentActiveLevel to 0 before loading scene 1 makes StartingShashka there take the
    /// open-world branch.
    /// </summary>
    public IEnumerator ContinueLCLoading()
    {
        ShutterParent.GetComponent<ShutterParent>().OpenCloseShutter();
        yield return new WaitForSecondsRealtime(1f);
        LevelCompletePanel.SetActive(false);
        GameManager.currentActiveLevel = 0;
        AdsManager.instance.hidebannerLarge();
        SceneManager.LoadScene(1);
    }

    public void ContinueLF()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        LevelFailedPanel.SetActive(false);
        StartCoroutine("ContinueLFLoading");
    }
    /// <summary>
    /// Same sequence as ContinueLCLoading, so a failed mission also returns the player to the open
    /// world.
    /// </summary>
    public IEnumerator ContinueLFLoading()
    {
        ShutterParent.GetComponent<ShutterParent>().OpenCloseShutter();
        yield return new WaitForSecondsRealtime(1f);
        LevelFailedPanel.SetActive(false);
        GameManager.currentActiveLevel = 0;
        AdsManager.instance.hidebannerLarge();
        SceneManager.LoadScene(1);
    }
    public void Restart()
    {
        AnalyticsEvent.ScreenVisit("Restart_Button");
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        // Level state is reset before the current scene is reloaded by index; the new scene's
        // Start restores the time scale.
        gm.ResetLevelState();
        SceneManager.LoadScene(Application.loadedLevel);
    }
    public void GoToMainMenu()
    {
        StartCoroutine("GoToMM");
    }
    /// <summary>
    /// The minimap is hidden and the shutter closes before the 1-second realtime wait, then scene 0
    /// loads asynchronously.
    /// </summary>
    public IEnumerator GoToMM()
    {
        PausePanel.SetActive(false);
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        MainMenuController.isGPtoMM = true;
        gm.ResetLevelState();
        gm.minimapCam.SetActive(false);
        ShutterParent.GetComponent<ShutterParent>().OpenCloseShutter();
        yield return new WaitForSecondsRealtime(1f);
        AdsManager.instance.hidebannerLarge();
        SceneManager.LoadSceneAsync(0);
    }
    public void ChangeDriveInput()
    {
        if (isSteering) {
            isSteering = false;
        }
        else {
            isSteering = true;
        }
    }


    /// <summary>
    /// The car and melee hints freeze time while shown and hide the pause button and camera-move
    /// area; passing false restores all of them and sets time back to 1.
    /// </summary>
    public void CarEnterHint(bool val)
    {
        if (val)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
        HintFade.SetActive(val);
        HintCar.SetActive(val);
        PauseButton.SetActive(!val);
        CameraMove.SetActive(!val);
    }

    public void MeleeWeaponHint(bool val)
    {
        if (val)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
        HintFade.SetActive(val);
        HintWeaponWheel.SetActive(val);
        PauseButton.SetActive(!val);
        CameraMove.SetActive(!val);
    }

    /// <summary>
    /// Shown at most once: the MapHint PlayerPrefs key is set on first display, while a call with
    /// false always hides it. Unlike the other hints it leaves the time scale alone.
    /// </summary>
    public void MiniMapHint(bool val)
    {
        if (val && PlayerPrefs.GetInt("MapHint", 0) == 0)
        {
            HintFade.SetActive(true);
            HintMinimap.SetActive(true);
            PlayerPrefs.SetInt("MapHint", 1);
            AnalyticsEvent.TutorialComplete("MiniMapHint");
        }else if (!val)
        {
            HintFade.SetActive(false);
            HintMinimap.SetActive(false);
        }
    }
}
