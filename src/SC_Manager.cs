/*
 * Keeps one manager alive across scenes that shows an exit confirmation on Escape and a rate-us
 * prompt. Opening the exit panel sets Time.timeScale and the player controller's timeScale to
 * zero, and hides the on-screen controls and the minimap GUI. The No path undoes this after one
 * real-time second, which leaves time for the panel's close tween. RateUsPanelEvent rereads its
 * show flag, unlocked-level count and played-level counter from PlayerPrefs on every call.
 * Choosing to rate saves the flag so the prompt stops appearing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;

public class SC_Manager : MonoBehaviour
{
    /// <summary>
    /// Holds the first instance to run Start; later copies compare against it.
    /// </summary>
    public static SC_Manager SC_Instance = null;

    [Header("========== RateUsPanel ==========")]
    public GameObject RPU_Root;
    public GameObject RPU_Panel;
    public GameObject RPU_RateButton;
    public GameObject RPU_NotNowButton;
    bool ShowRateUs = true;
    int LevelsUnlocked;
    int RPU_LevelsPlayed;

    [Header("========== ExitPanel ==========")]
    public GameObject EP_Root;
    public GameObject EP_Panel;
    public GameObject EP_YesButton;
    public GameObject EP_NoButton;

    GameManager GM;
    vTopDownController Player_vTDC;
    bool isExitCall;

    #region SYSTEM CONTROLLERS (RateUs Panel, Exit Panel)
    // Use this for initialization
    void Start ()
    {
        // A second copy, for example one placed in a reloaded scene, destroys itself so only the
        // first survives.
        if (SC_Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        SC_Instance = this;
        DontDestroyOnLoad(gameObject);

        // ========== RATEUS PANEL ==========
        PlayerPrefsX PPX = new PlayerPrefsX();
        // RateUsPanelEvent rereads these same keys, so these loads only set the starting state.
        ShowRateUs = PlayerPrefsX.GetBool("isShowRateUs", true);
        LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 1);
        RPU_LevelsPlayed = PlayerPrefs.GetInt("PlayedLevelsCount", 0);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ExitPanelEvent();
        }
    }

    private void ExitPanelEvent()
    {
        // isExitCall stops repeated Escape presses from reopening the panel or restarting its
        // tween; only EP_NoEventDelay clears it.
        if (!isExitCall)
        {
            isExitCall = true;
            // Because the game is paused here, every later wait on this path uses real time.
            Time.timeScale = 0;

            EP_Root.SetActive(true);
            EP_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

            EP_YesButton.GetComponent<Button>().interactable = true;
            EP_NoButton.GetComponent<Button>().interactable = true;

            // ExitAdCall only waits one real-time second and does nothing else.
            StartCoroutine(ExitAdCall());

            // GameManager is looked up lazily because this object outlives scenes. A GameManager
            // destroyed with an earlier scene compares equal to null under Unity's equality, so it
            // is found again. With no GameManager in the scene, the controls and the player are
            // left alone.
            if (GM == null)
            {
                if (GameObject.Find("GameManager") != null)
                {
                    GM = GameObject.Find("GameManager").GetComponent<GameManager>();
                    GM.uicontroller.controls.SetActive(false);
                    GM.minimapCam.GetComponent<GUIManager>().enabled = false;
                }
            }
            else
            {
                GM.uicontroller.controls.SetActive(false);
                GM.minimapCam.GetComponent<GUIManager>().enabled = false;
            }

            // The player controller comes from GM's player object, so it can only be cached once
            // GM exists.
            if (Player_vTDC == null)
            {
                if (GM != null)
                {
                    Player_vTDC = GM.playerObject.GetComponent<vTopDownController>();
                    Player_vTDC.timeScale = 0;
                }
            }
            else
            {
                Player_vTDC.timeScale = 0;
            }
        }
    }

    public void EP_YesEvent()
    {
        Application.Quit();
    }

    public void EP_NoEvent()
    {
        // Disabling both buttons during the close animation keeps a second click from starting
        // another close.
        EP_YesButton.GetComponent<Button>().interactable = false;
        EP_NoButton.GetComponent<Button>().interactable = false;

        // The same tween call that opened the panel is used to close it.
        EP_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        StartCoroutine(EP_NoEventDelay());
    }

    IEnumerator EP_NoEventDelay()
    {
        // Real time is needed because Time.timeScale is still zero at this point.
        yield return new WaitForSecondsRealtime(1.0f);

        EP_Root.SetActive(false);
        isExitCall = false;
        // Restores timeScale to 1 rather than to any earlier value.
        Time.timeScale = 1;


        if (Player_vTDC != null)
        {
            Player_vTDC.timeScale = 1;
        }

        if (GM != null)
        {
            GM.uicontroller.controls.SetActive(true);
            GM.minimapCam.GetComponent<GUIManager>().enabled = true;
        }
    }

    IEnumerator ExitAdCall()
    {
        yield return new WaitForSecondsRealtime(1.0f);
    }

    #region RATE US SYSTEM
    /// <summary>
    /// When the show flag is true, the prompt appears on every call while exactly two levels are
    /// unlocked. Otherwise it appears on every fourth call: the counter goes 0, 1, 2, 3 on three
    /// calls without showing, and the fourth call sees 3, shows the panel and resets the counter to
    /// 0.
    /// </summary>
    public void RateUsPanelEvent ()
    {
        ShowRateUs = PlayerPrefsX.GetBool("isShowRateUs", true);
        LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 1);
        RPU_LevelsPlayed = PlayerPrefs.GetInt("PlayedLevelsCount", 0);

        if (ShowRateUs)
        {
            if (LevelsUnlocked == 2)
            {
                RPU_Root.SetActive(true);
                RPU_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            }
            else
            {
                if (RPU_LevelsPlayed >= 3)
                {
                    RPU_LevelsPlayed = 0;
                    PlayerPrefs.SetInt("PlayedLevelsCount", RPU_LevelsPlayed);
                    RPU_Root.SetActive(true);
                    RPU_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                }
                else
                {
                    RPU_LevelsPlayed += 1;
                    PlayerPrefs.SetInt("PlayedLevelsCount", RPU_LevelsPlayed);
                }
            }
        }
    }

    public void RPU_NotNow()
    {
        // Both buttons stay disabled until RPU_NotNowWait turns them back on after one real-time
        // second, so a double tap cannot start the close twice.
        RPU_NotNowButton.GetComponent<Button>().interactable = false;
        RPU_RateButton.GetComponent<Button>().interactable = false;

        RPU_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        StartCoroutine("RPU_NotNowWait");
    }

    IEnumerator RPU_NotNowWait()
    {
        yield return new WaitForSecondsRealtime(1.0f);

        RPU_Root.SetActive(false);
        RPU_NotNowButton.GetComponent<Button>().interactable = true;
        RPU_RateButton.GetComponent<Button>().interactable = true;
    }

    public void RPU_RateUS()
    {
        RPU_NotNowButton.GetComponent<Button>().interactable = false;
        RPU_RateButton.GetComponent<Button>().interactable = false;

        RPU_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        StartCoroutine("RPU_RateUsWait");
    }

    IEnumerator RPU_RateUsWait()
    {
        // The flag is saved before the wait, so the prompt stays off even if the coroutine is
        // stopped during the wait.
        PlayerPrefsX.SetBool("isShowRateUs", false);
        yield return new WaitForSecondsRealtime(1.0f);

        RPU_Root.SetActive(false);
        RPU_NotNowButton.GetComponent<Button>().interactable = true;
        RPU_RateButton.GetComponent<Button>().interactable = true;

        Rate();
    }

    /// <summary>
    /// Opens a fixed store address through Application.OpenURL.
    /// </summary>
    void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=com.example.studio.game");
    }
    #endregion

    #endregion
}
