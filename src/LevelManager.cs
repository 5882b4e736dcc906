/*
 * Controls a single mission marker. When the player enters its trigger, a description panel opens
 * and its pages are typed out one by one. Confirming checks the mission's resource requirements,
 * spends the consumable ones and starts the level. LevelInitialization then spawns the player,
 * activates the mission's design set and hides the marker. On completion or failure it records the
 * spawn state and position in GameManager statics, hands out rewards, unlocks further missions,
 * saves progress flags in PlayerPrefs and reports an analytics event. Separate coroutines play the
 * intro either as one animated object or as a chain of timed cutscene objects. All of this relies
 * on the GameManager found in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityStandardAssets.ImageEffects;

public class LevelManager : MonoBehaviour
{
    [Header("==================== Level Info Stuff ====================")]

    public LevelStatus levelStatus;
    public LevelType levelType;
    public int LevelNo;
    public string LevelTitle;
    public bool isFelonyAllowed;
    public string[] LevelDescription;
    /// <summary>
    /// Index of the next description page for UpdateLevelDescription. Page 0 is shown on entry, so
    /// the index is raised to at least 1 there and reset to 0 after the last page or on exit.
    /// </summary>
    int descriptionIndex = 0;
    public GameObject LevelDescription_Panel;
    public Image completedM;
    public Image newMission;
    public GameObject LevelDesignSet;
    /// <summary>
    /// When true, the last description page hides only the Next button instead of offering Yes and
    /// No.
    /// </summary>
    public bool isDirectStarted = false;
    public Transform customSpawnPoint;
   
    
    /// <summary>
    /// Checked and spent in ConversationCompleted_OK before the level may start.
    /// </summary>
    public GameManager.ResourceRequirements[] resourceRequirements;
    public bool UpdateSummaryPoint = false;
    public string SummaryPoint = string.Empty;
    public GameObject nextPOI;

    [SerializeField]
    public TriggerEvents OnLevelStart;

    public Button NextButt;
    public Button YesButt;
    public Button NoButt;
    public Button OkButt;

    [Header("==================== Level End Stuff ====================")]
    public int enemiesDefeated;
    public int levelEnemies;
    public bool allKilledComplete;
    public GameManager.PlayerInventory[] levelCompleteRewards;
    public GameManager.SpawnState levelCompletePlayerSpawnState;
    public GameManager.SpawnState levelFailPlayerSpawnState;
    public bool useObjectivesForLevelComplete;
    [SerializeField]
    public List<LevelObjectives> levelObjectives;
    [SerializeField]
    public CustomEvent levelCompleteEvent;
    [SerializeField]
    public CustomEvent levelFailEvent;
    [Space]
    public LevelManager[] unlockMainStoryMissions;
    public LevelManager[] unlockSideMissions;

    [Header("==================== Cutscene System ====================")]


    public bool hasIntroCutscene;
    public bool hasAnimationComponent;
    public float AnimationSpeed1;
    public GameObject[] Intro_CutScenes;
    public Text cutscenes_Texts_Black;
    public Text cutscenes_Texts_Cam;
    /// <summary>
    /// Advanced by PlayCutScene after each cutscene; it starts from its serialized value.
    /// </summary>
    public int currentCutScene;
    GameManager gm;

    [SerializeField]
    public TriggerEvents CutSceneEnd_Events;

    [Header("==================== Level Initialize Stuff ====================")]
    public GameManager.SpawnState levelStartPlayerSpawnState = GameManager.SpawnState.DontOverride;
    public string insufficientRequirementsText = "You need the following items to start this mission:";
    public bool enablePlayerControl = true;



    void Awake()
    {
        // The GameManager is looked up by object name. Every later method dereferences gm, so that
        // object must exist when this component awakes.
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        if (PlayerPrefs.GetInt("Level1CompletedOnce", 0) == 0)
        {
            LevelDescription_Panel.GetComponentInChildren<AutoType>().story = LevelDescription[0];
            }

        // This bump mirrors OnTriggerEnter: page 0 is already assigned, so the next page to show
        // is 1.
        if (descriptionIndex == 0)
        {
            descriptionIndex++;
        }

       
    }

   
     
    
    /// <summary>
    /// With hasAnimationComponent set, cutSceneNo is ignored and the single animated intro plays.
    /// Both coroutines are started by name so that SkipCS can stop them by the same names.
    /// </summary>
    public void StartCutScenes(int cutSceneNo)
    {
        if (hasAnimationComponent)
        {

            StartCoroutine("PlayCutScene2");
        }
        else
            StartCoroutine("PlayCutScene", cutSceneNo);
    }

    /// <summary>
    /// Plays the animated intro on Intro_CutScenes[0] with the player camera's listener muted. The
    /// wait before the teardown is a fixed 70 seconds of scaled time and does not depend on
    /// AnimationSpeed1. The teardown restores the player camera and listener, fires
    /// CutSceneEnd_Events, and then hides the cutscene UI and shows the tutorial panel.
    /// </summary>
    public IEnumerator PlayCutScene2()
    {

        gm.player_Cam.GetComponent<AudioListener>().enabled = false;
        Intro_CutScenes[0].SetActive(true);
        Intro_CutScenes[0].GetComponent<Animation>().Play();
        // Setting speed on every clip state after Play makes all clips run at AnimationSpeed1.
        foreach (AnimationState action in Intro_CutScenes[0].GetComponent<Animation>())
        {
            action.speed = AnimationSpeed1;
        }

        yield return new WaitForSeconds(70f);
        gm.uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(gm.uicontroller.FadePanel.GetComponent<EasyTween>().GetAnimationDuration());
    
        Intro_CutScenes[0].SetActive(false);
        gm.player_Cam.GetComponent<AudioListener>().enabled = true;
        gm.player_Cam.GetComponent<Camera>().enabled = true;
        EndEvents();
        yield return new WaitForSeconds(3);
        gm.uicontroller.CutSceneUI_Holder.SetActive(false);
        yield return new WaitForSeconds(1f);
        gm.uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        gm.uicontroller.Tutorial_Intro_Panel.SetActive(true);
      
    }

    void EndEvents()
    {
        CutSceneEnd_Events.Invoke();
    }
    public void SkipCutScene()
    {
        StartCoroutine("SkipCS");
    }

    /// <summary>
    /// After stopping both cutscene coroutines, this runs the same teardown as PlayCutScene2 with
    /// shorter waits. It always hides Intro_CutScenes[0] and does not reset currentCutScene,
    /// whichever cutscene was playing.
    /// </summary>
    IEnumerator SkipCS()
    {
        StopCoroutine("PlayCutScene2");
        StopCoroutine("PlayCutScene");
        gm.uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(gm.uicontroller.FadePanel.GetComponent<EasyTween>().GetAnimationDuration());

        Intro_CutScenes[0].SetActive(false);
        gm.uicontroller.gm.player_Cam.GetComponent<AudioListener>().enabled = true;
        gm.player_Cam.GetComponent<Camera>().enabled = true;
        EndEvents();
        yield return new WaitForSeconds(1);
        gm.uicontroller.CutSceneUI_Holder.SetActive(false);
        gm.uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        gm.uicontroller.Tutorial_Intro_Panel.SetActive(true);
       
       
    }



    /// <summary>
    /// Each pass activates a cutscene object and shows its camera text if present. It plays its
    /// audio, waits the duration from its Cutscene_Data and fades out. It then shows any
    /// black-screen text for 4 seconds and starts the next cutscene by name. The next index comes
    /// from currentCutScene, not cutSceneNo. For example, with three cutscenes and currentCutScene
    /// 0, the chain plays 0, 1 and 2, and after 2 the index is 3. That is past Length − 1, so the
    /// final branch runs.
    /// </summary>
    public IEnumerator PlayCutScene(int cutSceneNo)
    {
        Intro_CutScenes[cutSceneNo].SetActive(true);
        yield return new WaitForSeconds(1f);
        if(Intro_CutScenes[cutSceneNo].GetComponent<Cutscene_Data>().textCam!=null)
        {
            cutscenes_Texts_Cam.text = Intro_CutScenes[cutSceneNo].GetComponent<Cutscene_Data>().textCam;
            cutscenes_Texts_Cam.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        }
        // The audio source is optional; only objects that have one play sound.
        if(Intro_CutScenes[cutSceneNo].GetComponent<AudioSource>())
        Intro_CutScenes[cutSceneNo].GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(Intro_CutScenes[cutSceneNo].GetComponent<Cutscene_Data>().duration);
        if (Intro_CutScenes[cutSceneNo].GetComponent<Cutscene_Data>().textCam != null)
        {
            cutscenes_Texts_Cam.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        }
        gm.uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(gm.uicontroller.FadePanel.GetComponent<EasyTween>().GetAnimationDuration());
        if (Intro_CutScenes[cutSceneNo].GetComponent<Cutscene_Data>().textBlack != null)
        {
            cutscenes_Texts_Black.text = Intro_CutScenes[cutSceneNo].GetComponent<Cutscene_Data>().textBlack;
            cutscenes_Texts_Black.gameObject.SetActive(true);
            // While the black-screen text is shown, the cutscene's own child camera is switched
            // off before the object is hidden.
            Intro_CutScenes[cutSceneNo].GetComponentInChildren<Camera>().enabled = false;
        }
        Intro_CutScenes[cutSceneNo].SetActive(false);
        yield return new WaitForSeconds(4f);
        if (Intro_CutScenes[cutSceneNo].GetComponent<Cutscene_Data>().textBlack != null)
        {
            cutscenes_Texts_Black.gameObject.SetActive(false);
        }
        gm.uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        currentCutScene++;
        if (currentCutScene <=Intro_CutScenes.Length-1)
            StartCoroutine("PlayCutScene",currentCutScene);
        else
        {
            // After the last cutscene, this branch re-enables the player camera and its first
            // child camera and swaps the cutscene UI for the tutorial panel. It zeroes the world
            // manager's pedestrian and traffic counts and hides the named cutscene props object if
            // one exists. Fog is turned off as well.
            gm.player_Cam.GetComponent<Camera>().enabled = true;
            gm.player_Cam.transform.GetChild(0).GetComponent<Camera>().enabled = true;
            gm.uicontroller.CutSceneUI_Holder.SetActive(false);
            gm.uicontroller.Tutorial_Intro_Panel.SetActive(true);
            gm.wm.currentPedestrians = 0;
            gm.wm.currentTrafficCars = 0;
            if(GameObject.Find("CutScenes_Samaan"))
            {
            GameObject.Find("CutScenes_Samaan").SetActive(false);

            }
            RenderSettings.fog = false;
        }
       
    }
    

    #region ---------------------------LevelInfo-----------------------
    private void OnTriggerEnter(Collider col)
    {
        // Only colliders tagged Player open the panel. Registering this instance as
        // gm.currentLevelManager is what lets other code reach the current mission while the panel
        // is open.
        if (col.CompareTag("Player"))
        {
            LevelDescription_Panel.GetComponentInChildren<AutoType>(true).story = LevelDescription[0];
            if (descriptionIndex == 0)
            {
                descriptionIndex++;
            }
            LevelDescription_Panel.SetActive(true);
               
            gm.LockUnlockPlayerMovement(true);

            gm.uicontroller.InGameUI.SetActive(false);
            gm.currentLevelManager = this;
            YesButt.gameObject.SetActive(false);
            NoButt.gameObject.SetActive(false);
            OkButt.gameObject.SetActive(false);
            // At this point only Next is offered; Yes and No appear after the last page in
            // UpdateLevelDescription.
            NextButt.gameObject.SetActive(true);
            if (levelStatus == LevelStatus.Completed)
            {
                completedM.gameObject.SetActive(true);
                newMission.gameObject.SetActive(false);
            }
            else
            {
                newMission.gameObject.SetActive(true);
                completedM.gameObject.SetActive(false);
            }

        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            // Leaving undoes the entry state. It clears the story, resets paging to 0, unlocks
            // movement and unregisters this mission. It also hides every button, switches off the
            // greyscale and blur effects on the cameras and stops the typed conversation audio.
            LevelDescription_Panel.GetComponentInChildren<AutoType>(true).story = null;

            descriptionIndex = 0;
            LevelDescription_Panel.SetActive(false);
            gm.LockUnlockPlayerMovement(false);
            
            gm.uicontroller.InGameUI.SetActive(true);
            gm.currentLevelManager = null;
            YesButt.gameObject.SetActive(false);
            NoButt.gameObject.SetActive(false);
            OkButt.gameObject.SetActive(false);
            NextButt.gameObject.SetActive(false);
            gm.player_Cam.GetComponent<explicitchanger>().GreyScaleColorOnOff(1);
            // The greyscale call on the FPS camera is made only while it is active in the
            // hierarchy, but its blur is disabled either way.
            if (gm.FPS_Cam.activeInHierarchy)
            {
                gm.FPS_Cam.GetComponent<explicitchanger>().GreyScaleColorOnOff(1);
            }
            gm.player_Cam.GetComponent<BlurOptimized>().enabled = false;
            gm.FPS_Cam.GetComponent<BlurOptimized>().enabled = false;
            gm.uicontroller.typeConvo.Stop();
           
           
        }
    }


    public void UpdateLevelDescription()
    {
         
        // Walking through a three-page example: entry shows page 0 and sets the index to 1. Each
        // Next call shows pages 1 and 2 and raises the index to 2 and then 3. At 3 the index
        // equals Length, so Yes and No appear (or only Next hides when isDirectStarted is true)
        // and the index wraps to 0. Calls made while the index is at or past Length do nothing.
        if (descriptionIndex < LevelDescription.Length)
        {

            // The typing coroutine is stopped and both story and text are cleared before the new
            // page is assigned, so the old page stops typing into the label before the new one
            // starts.
            LevelDescription_Panel.transform.GetComponentInChildren<AutoType>().story = string.Empty;
            LevelDescription_Panel.transform.GetComponentInChildren<Text>().text = string.Empty;
            LevelDescription_Panel.transform.GetComponentInChildren<AutoType>().StopCoroutine("PlayText");
            LevelDescription_Panel.transform.GetComponentInChildren<AutoType>().story = LevelDescription[descriptionIndex];

            LevelDescription_Panel.transform.GetComponentInChildren<AutoType>().StartCoroutine("PlayText");

            descriptionIndex++;
            if (descriptionIndex == LevelDescription.Length && !isDirectStarted)
            {
                NextButt.gameObject.SetActive(false);
                OkButt.gameObject.SetActive(false);
                YesButt.gameObject.SetActive(true);
                NoButt.gameObject.SetActive(true);
                descriptionIndex = 0;
            }
            else if (isDirectStarted == true && descriptionIndex == LevelDescription.Length)
            {
                NextButt.gameObject.SetActive(false);
                descriptionIndex = 0;
            }

        }

    }

    public void ConversationCompleted_OK()
    {

        bool startLevel = true;
        string insuffResStr = insufficientRequirementsText;

        // This first pass only checks; nothing is spent unless every Overall requirement passes.
        // Other requirement types are not checked here, and a resource absent from the inventory
        // is counted as short.
        for (int ii = 0; ii < resourceRequirements.Length; ii++)
        {
            if (resourceRequirements[ii].requirementType == GameManager.ResourceRequirements.RequirementType.Overall)
            {
                // SingleOrDefault returns null when the resource is missing and throws if the
                // inventory holds two entries with the same name. Each short resource is appended
                // as " name: amount" to the message.
                if (gm.playerInventory.SingleOrDefault(x => x.resourceName == resourceRequirements[ii].resourceName) == null
                    || gm.playerInventory.SingleOrDefault(x => x.resourceName == resourceRequirements[ii].resourceName).resourceValue < resourceRequirements[ii].requiredValue)
                {
                    startLevel = false;
                    insuffResStr += " " + resourceRequirements[ii].resourceName + ": " + resourceRequirements[ii].requiredValue;
                }
            }
        }
      
        if (startLevel)
        {
            // The second pass spends only consumable Overall requirements that exist in the
            // inventory; non-consumable ones are just checked.
            insuffResStr = string.Empty;
            for (int ii = 0; ii < resourceRequirements.Length; ii++)
            {

                if (resourceRequirements[ii].requirementType == GameManager.ResourceRequirements.RequirementType.Overall)
                {

                    if (resourceRequirements[ii].consumable && gm.playerInventory.SingleOrDefault(x => x.resourceName == resourceRequirements[ii].resourceName) != null)
                    {

                        gm.UseResource(resourceRequirements[ii].resourceName, resourceRequirements[ii].requiredValue);
                    }
                }

            }


            LevelInitialization();
        }
        else
        {
            // On failure, the insufficient-resources panel replaces the description panel, and the
            // player's movement lock is left as it was.
            gm.uicontroller.insufficientResourcesPanelText.text = insuffResStr;
            gm.uicontroller.insufficientResourcesPanel.SetActive(true);
            LevelDescription_Panel.SetActive(false);
        }
    
    }



    void LevelInitialization()
    {


        // Stores a 1-based position in gm.allMissions: the first mission gives 1, and a mission
        // not in the list gives −1 + 1 = 0.
        GameManager.currentActiveLevel = gm.allMissions.IndexOf(this) + 1;

        gm.uicontroller.InGameUI.SetActive(false);
        gm.minimapCam.GetComponent<GUIManager>().enabled = false;
        gm.minimapCam.SetActive(false);
        LevelDescription_Panel.SetActive(false);

        if (enablePlayerControl)
        {
            gm.uicontroller.controls.SetActive(true);
            // The in-game UI hidden above is shown again only when this mission lets the player
            // take control.
            gm.uicontroller.InGameUI.SetActive(true);
            gm.LockUnlockPlayerMovement(false);
        }

        gm.uicontroller.SummaryPointUI.SetActive(true);
        NextButt.gameObject.SetActive(true);
        // Disabling the trigger collider and the first child keeps the marker from reopening the
        // panel while the level runs.
        GetComponent<BoxCollider>().enabled = false;
        transform.GetChild(0).gameObject.SetActive(false);
        // Every MonoBehaviour on the story radar point is disabled, not just one component.
        MonoBehaviour[] scripts = gm.Story_RadarPoint.GetComponents<MonoBehaviour>();
        foreach (MonoBehaviour _m in scripts)
        {
            _m.enabled = false;
        }

        LevelDesignSet.SetActive(true);
       
        if (nextPOI)
        {
           
            nextPOI.SetActive(true);
        }
        gm.ToggleLevelPointsState(false);
        // The level points are toggled and the player is spawned before OnLevelStart listeners
        // run.
        gm.SpawnPlayer(levelStartPlayerSpawnState);

       
        OnLevelStart.Invoke();
        AnalyticsEvent.LevelStart(LevelTitle);
        if (UpdateSummaryPoint && gm)
        {
            gm.SummaryPointUpdate(SummaryPoint);
        }

        // The marker deactivates its own GameObject last, which also stops any coroutines running
        // on it.
        gameObject.SetActive(false);
    }

   

  

    public void OnLevelComplete()
    {
        // The spawn state and last position go into GameManager statics for the next player spawn.
        GameManager.spawnState = levelCompletePlayerSpawnState;
        GameManager.lastPlayerPosition = gm.player.transform.position;

        #region ---------------------------Rewards- -----------------------
        for (int ii = 0; ii < levelCompleteRewards.Length; ii++)
        {
            gm.AddResource(levelCompleteRewards[ii].resourceName, levelCompleteRewards[ii].resourceValue);
        }
        #endregion

        // Unlocking writes each listed mission's PlayerPrefs flag through SetMissionState; their
        // levelStatus fields are not changed.
        for (int ii = 0; ii < unlockMainStoryMissions.Length; ii++)
        {
            unlockMainStoryMissions[ii].SetMissionState(true);
        }

        for (int ii = 0; ii < unlockSideMissions.Length; ii++)
        {
            unlockSideMissions[ii].SetMissionState(true);
        }

       
     

        if (levelType == LevelType.MainStory)
        {
            
            // The key is the prefix plus LevelNo, so main story level 3 writes
            // "MainStoryMissionCompleted3" = 1.
            PlayerPrefs.SetInt("MainStoryMissionCompleted" + LevelNo, 1);
        }
        else if (levelType == LevelType.SideMission)
        {
            PlayerPrefs.SetInt("SideMissionCompleted" + LevelNo, 1);
        }

        levelCompleteEvent.Invoke();
        AnalyticsEvent.LevelComplete(LevelTitle);
    }

    public void OnLevelFail()
    {
        // Failure records the fail spawn state and position but grants no rewards and sets no
        // progress flags.
        GameManager.spawnState = levelFailPlayerSpawnState;
        GameManager.lastPlayerPosition = gm.player.transform.position;
        levelFailEvent.Invoke();
        AnalyticsEvent.LevelFail(LevelTitle);
    }

    public void SetMissionState(bool unlocked)
    {
        // Writes 1 for unlocked and 0 for locked under a key formed from the type prefix and
        // LevelNo. A mission of neither type writes nothing.
        if (levelType == LevelType.MainStory)
        {
            if (unlocked)
            {
               
                PlayerPrefs.SetInt("MainStoryMissionUnlocked" + LevelNo, 1);
            }
            else
            {
                PlayerPrefs.SetInt("MainStoryMissionUnlocked" + LevelNo, 0);
            }
        }
        else if (levelType == LevelType.SideMission)
        {
            if (unlocked)
            {
                PlayerPrefs.SetInt("SideMissionUnlocked" + LevelNo, 1);
            }
            else
            {
                PlayerPrefs.SetInt("SideMissionUnlocked" + LevelNo, 0);
            }
        }
    }


    #region -------------------------Event and Level Types-----------------------
    /// <summary>
    /// Selects which PlayerPrefs key prefix the completion and unlock flags use.
    /// </summary>
    public enum LevelType
    {
        MainStory,
        SideMission
    }


    public enum LevelStatus
    {
        Active,
        Completed,
        Locked,
        Unlocked,
        New

    }

    [System.Serializable]
    public class TriggerEvents : UnityEngine.Events.UnityEvent
    {
    }

    /// <summary>
    /// Progress record for one objective: currentValue counts toward requiredValue, with optional
    /// UI text built from a prefix, value and suffix, and an event for when it is fulfilled.
    /// </summary>
    [System.Serializable]
    public class LevelObjectives
    {
        public string objectiveName = string.Empty;
        public float currentValue;
        public float requiredValue;
        public bool levelCompleteIfFulfilled;
        [System.Serializable]
        public class PI_UIElements
        {
            public GameObject resourceUI;
            public Text resourceUIText;
            public string resourceUITextPrefix = string.Empty;
            public string resourceUITextSuffix = string.Empty;
        }

        public PI_UIElements UIElements;
        public CustomEvent onFulfilledEvent;

    }
    #endregion
    #endregion
}
