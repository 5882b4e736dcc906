/*
 * Acts as the hub that links the player, its cameras, the current car, mission state and the cash
 * and lock-pick inventory. Awake loads the saved cash and the mission unlock flags from
 * PlayerPrefs, then picks the active mission from the static currentActiveLevel and spawns the
 * player. Start captures the baked lightmaps and starts time and weather. UI buttons call its thin
 * wrappers to move, fight, switch camera or buy items. Purchases run through UseItem into
 * AddResource and UseResource, which save balances and feed level objectives into CheckObjectives
 * and the LevelComplete coroutine. The static spawnState, lastPlayerPosition and
 * currentActiveLevel outlive scene reloads and decide where the next load places the player.
 */
using Invector.CharacterController;
using Invector;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Analytics;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI.Extensions;
using UnityStandardAssets.ImageEffects;
using UnityEngine.Video;
using System;

using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Expects InGameTimeManager and WeatherManager components on the same GameObject, because Start
/// fetches both with GetComponent and calls them.
/// </summary>
public class GameManager : MonoBehaviour
{
    [Header("==================== Important References ====================")]
    public GameObject minimapCam;
    public Camera WorldMapCam;

    //caching somewhere so they can be called directly
    public GameObject playerObject;
    /// <summary>
    /// playerObject and player are used side by side. Components like vTopDownController are
    /// fetched from either one, so both must refer to the same character.
    /// </summary>
    public PlayerScript player;

    /// <summary>
    /// Turned on and off by SetStrafingSettings for weapon slots 2 and 4 only, with a per-slot
    /// offset for the left-hand point.
    /// </summary>
    public IK_Snap1 _IKSnaping;

    /// <summary>
    /// SwitchFPSTransition keeps exactly one of player_Cam and FPS_Cam active. car_Cam's
    /// Antialiasing and explicitchanger are looked up on its children, not on car_Cam itself.
    /// </summary>
    public GameObject player_Cam, FPS_Cam, car_Cam;

    public RigidbodyFirstPersonController playerFPS;

    /// <summary>
    /// Active only in free roam, when currentActiveLevel is 0. It is then the last fallback for
    /// conversation callbacks.
    /// </summary>
    public TriggerActionScript_Old NoActiveMissionPoint;
    public Radar Story_RadarPoint;
    /// <summary>
    /// Within this class viewType is only ever set to FPS or TD; leaving FPS always sets TD.
    /// </summary>
    public enum ViewType { TP, TD, FPS }
    public ViewType viewType;
    public bool inCar;

    [Header("==================== Current Points/Items ====================")]
    public TriggerActionScript_Old currentAreaOfBreak;
    /// <summary>
    /// Set from allMissions during initialization and set to null by LevelComplete and LevelFailed.
    /// Many methods dereference it whenever currentActiveLevel is above zero, so the two values
    /// must agree.
    /// </summary>
    public LevelManager currentLevelManager;
    /// <summary>
    /// The car methods reach the car controller either through this object's parent or through its
    /// EnterCar.PlayerVehicleRoot. Only CarHorn checks it for null first.
    /// </summary>
    public GameObject currentCar;
    /// <summary>
    /// The item UseItem acts on; its Item_Type picks the branch.
    /// </summary>
    public vHealthItem currentItem;
    public RepairShop currentRepairShop;
    public FuelStation currentFuelStation;

    [Header("==================== Subsystems ====================")]
    public GameLogic gl;
    public WorldManager wm;
    public UIController uicontroller;
    public FelonySystem fs;
    public ProstituteSystem prostituteManager;
    public RewardedAdManager rewardManager;
    public vHealthItem JuiceRef;

    [Header("==================== Soft Currency / Data ====================")]
    public int LevelsUnlocked;
    /// <summary>
    /// Static, so it survives scene loads. It is a 1-based index into allMissions, and 0 means free
    /// roam: a value of 3 selects allMissions[2].
    /// </summary>
    public static int currentActiveLevel;
    [SerializeField]
    public List<PlayerInventory> playerInventory;
    /// <summary>
    /// Counts health and drink uses. UseItem compares it with the item's noOfBought to fire
    /// NoOfBought once the counts match.
    /// </summary>
    public int HealthConsumed;
    public ShopManager _shopmanager;

    [Header("==================== Sky Objects ====================")]
    public Light Sky_SunLight;
    public Light Sky_MoonLight;
    public Transform Sky_Pivot, radarTransformHelp;

    public GameObject[] WeatherObjects;
    public LightningEffect Lightning;

    public Light MainDirectionalLight;
    /// <summary>
    /// Captured in Awake. DimDL fades the light down to 0 from this value or back up to it.
    /// </summary>
    private float MDL_OriginalIntensity;

    /// <summary>
    /// AddResource plays index 0 on every call, so the array needs at least one source.
    /// </summary>
    public AudioSource[] audioManager;

    [HideInInspector]
    public bool GameVideoMode;
    [HideInInspector]
    public int AA;

    /// <summary>
    /// Indexed by currentActiveLevel - 1, so its order must match level numbers.
    /// </summary>
    public List<LevelManager> allMissions = new List<LevelManager>();
    /// <summary>
    /// Restored in GameManagerInitialization from PlayerPrefs keys built from each mission's
    /// LevelNo.
    /// </summary>
    public LevelManager[] mainStoryMissions;
    public LevelManager[] sideMissions;

    [Header("==================== Spawn Setting ====================")]
    public static SpawnState spawnState = SpawnState.Default;
    /// <summary>
    /// Static; SpawnPlayer's LastPosition branch copies it to the player's position and leaves the
    /// rotation as it is.
    /// </summary>
    public static Vector3 lastPlayerPosition = Vector3.zero;
    /// <summary>
    /// SpawnPlayer picks one point at random from the array that matches the state and uses both
    /// its position and its rotation.
    /// </summary>
    public Transform[] defaultSpawnPoints;
    public Transform[] hospitalSpawnPoints;
    public Transform[] policeStationSpawnPoints;

    public enum SpawnState
    {
        Default, // using default spawn Points
        LastPosition, // player will spawn at the last position, where it left it
        Hospital, // using hsopital spawn points
        PoliceStation, // usign police station spawn points
        Custom, // using Custom spawn points
        DontOverride // not doing anything
    };

    [Header("==================== Lighting (Lightmaps Settings) ====================")]

    //use lightmap = true for day time only, and flase for night time, otherwise, you will get a pink like texture around buildings for night time play
    public bool isDayTime;
    /// <summary>
    /// Filled in Start before anything is removed. ToggleLightmaps(true) restores from this copy,
    /// so it only has meaning after Start has run.
    /// </summary>
    LightmapData[] lightmapDataOriginal;
    [SerializeField]
    public LightmapData[] newData;

    /// <summary>
    /// Passing false assigns an empty array, which drops every baked lightmap for the scene.
    /// Passing true puts back the set captured in Start.
    /// </summary>
    public void ToggleLightmaps(bool state)
    {
        if (state == true)
        {
            LightmapSettings.lightmaps = lightmapDataOriginal;
        }
        else
        {
            LightmapSettings.lightmaps = new LightmapData[0];
        }
    }

    /// <summary>
    /// Makes Wasted run its body once. Nothing in this class sets it back to false.
    /// </summary>
    private bool isFailed;


    [Serializable]
    public class ResourceType
    {
        public static string Cash = "Cash";
        public static string LockPicks = "LockPicks";
    }
    [Serializable]
    public class PlayerInventory
    {
        public string resourceName = string.Empty;
        public float resourceValue;

        [Serializable]
        public class PI_UIElements
        {
            public Text resourceUI;
            public string resourceUITextPrefix = string.Empty, resourceUITextSuffix = string.Empty;
        }
        public PI_UIElements UIElements;
    }

    [Serializable]
    public class ResourceRequirements
    {
        public string resourceName = string.Empty;
        public float requiredValue;
        public bool consumable;
        public RequirementType requirementType = RequirementType.Overall;

        public enum RequirementType
        {
            LevelBased,
            Overall
        }
    }

    /// <summary>
    /// Gap between counter ticks in ContineousIncreaseCoinfashion: 0.02 s of real time, so 50 ticks
    /// per second, and a gain of 100 takes about 2 s.
    /// </summary>
    const float shortTimeDelay = 0.02f;
    /// <summary>
    /// DimDL uses half of this, 0.05, as both its step time and its intensity change. Fading from
    /// 1.0 to 0 takes 20 steps, about one second.
    /// </summary>
    const float mediumLongTimeDealy = 0.1f;

    /// <summary>
    /// Time between the fade opening and the camera swap in SwitchFPSTransition.
    /// </summary>
    const float CAMERA_SWITCH_DELAY = 0.5f;


    public ShaderVariantCollection shaders;

    void DeviceInfo()
    {
    }

    /// <summary>
    /// Order matters here. Cash is loaded before initialization can spawn the player and charge
    /// hospital or police fees, and AA is read before SetGraphics uses it.
    /// </summary>
    private void Awake()
    {
        Debug.Log("game manager");

        Resources.UnloadUnusedAssets();
        // Only the Cash entry is loaded from PlayerPrefs here; other entries keep their inspector
        // values until changed.
        playerInventory.SingleOrDefault(x => x.resourceName == ResourceType.Cash).resourceValue = PlayerPrefs.GetFloat(ResourceType.Cash, 1000000000000);
        GameManagerInitialization();
        MDL_OriginalIntensity = MainDirectionalLight.intensity;
        AA = PlayerPrefs.GetInt("Antialiasing", 0);
        SetGraphics();
        // Keeps the device screen from dimming or locking during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public void LoadGunShop()
    {
        // Loads build index 2 on top of the current scene instead of replacing it.
        SceneManager.LoadScene(2, LoadSceneMode.Additive);
    }

    /// <summary>
    /// Shows or hides every mission marker except the active one at index currentActiveLevel - 1.
    /// In free roam that index is -1, so every marker is toggled.
    /// </summary>
    public void ToggleLevelPointsState(bool state)
    {
        for (int i = 0; i < allMissions.Count; i++)
        {
            if (i != (currentActiveLevel - 1))
            {
                allMissions[i].GetComponent<BoxCollider>().enabled = state;
                allMissions[i].gameObject.SetActive(state);
            }
        }
    }


    /// <summary>
    /// Freezes time through PauseGame(0), stores which reward rewardManager should give, swaps the
    /// in-game UI for the reward panel and logs an ad-offer event with Unity Analytics.
    /// </summary>
    public void ShowRewardedPanel(int val)
    {
        PauseGame(0);
        rewardManager.rewardNo = val;
        uicontroller.rewardedPanel.SetActive(true);
        uicontroller.InGameUI.SetActive(false);
        AnalyticsEvent.AdOffer(true, null, "LowHealthOffer", null);
    }

    // to initialize some data, to be used to correctly set checkpoints or other data
    public void GameManagerInitialization()
    {
        // Defaults to 1 on a fresh save.
        LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 1);
        for (int i = 0; i < mainStoryMissions.Length; i++)
        {
            // The first main story mission is marked unlocked and saved on every run, so a fresh
            // save always has it open. The completed check right after can still hide it.
            if (i == 0)
            {
                mainStoryMissions[i].levelStatus = LevelManager.LevelStatus.New;
                mainStoryMissions[i].GetComponent<BoxCollider>().enabled = true;
                mainStoryMissions[i].gameObject.SetActive(true);
                PlayerPrefs.SetInt("MainStoryMissionUnlocked" + mainStoryMissions[i].LevelNo, 1);
            }

            // A completed flag wins over an unlocked one. A mission with neither flag keeps
            // whatever state it has in the inspector.
            if (PlayerPrefs.GetInt("MainStoryMissionCompleted" + mainStoryMissions[i].LevelNo, 0) == 1)
            {
                mainStoryMissions[i].levelStatus = LevelManager.LevelStatus.Completed;
                mainStoryMissions[i].GetComponent<BoxCollider>().enabled = false;
                mainStoryMissions[i].gameObject.SetActive(false);
            }
            else if (PlayerPrefs.GetInt("MainStoryMissionUnlocked" + mainStoryMissions[i].LevelNo, 0) == 1)
            {
                mainStoryMissions[i].levelStatus = LevelManager.LevelStatus.New;
                mainStoryMissions[i].GetComponent<BoxCollider>().enabled = true;
                mainStoryMissions[i].gameObject.SetActive(true);
            }
        }
        for (int i = 0; i < sideMissions.Length; i++)
        {
            // Side missions use their own SideMissionCompleted and SideMissionUnlocked keys, and
            // have no forced first mission.
            if (PlayerPrefs.GetInt("SideMissionCompleted" + sideMissions[i].LevelNo, 0) == 1)
            {
                sideMissions[i].levelStatus = LevelManager.LevelStatus.Completed;
                sideMissions[i].GetComponent<BoxCollider>().enabled = true;
                sideMissions[i].gameObject.SetActive(false);
            }
            else if (PlayerPrefs.GetInt("SideMissionUnlocked" + sideMissions[i].LevelNo, 0) == 1)
            {
                sideMissions[i].levelStatus = LevelManager.LevelStatus.New;
                sideMissions[i].GetComponent<BoxCollider>().enabled = true;
                sideMissions[i].gameObject.SetActive(true);
            }
        }


        // Until FirstLevelCompleted saves Level1CompletedOnce, every load forces level 1 active,
        // whatever value the static held.
        if (PlayerPrefs.GetInt("Level1CompletedOnce", 0) == 0)
        {
            currentActiveLevel = 1;
        }
        // For an active, unlocked level: hides its trigger collider and first child, turns on its
        // LevelDesignSet, marks it direct-started, adopts its spawn state and hides the free-roam
        // point.
        if (currentActiveLevel > 0)
        {
            if (allMissions[currentActiveLevel - 1].levelStatus != LevelManager.LevelStatus.Locked)
            {
                allMissions[currentActiveLevel - 1].GetComponent<Collider>().enabled = false;
                allMissions[currentActiveLevel - 1].transform.GetChild(0).gameObject.SetActive(false);
                allMissions[currentActiveLevel - 1].LevelDesignSet.SetActive(true);
                currentLevelManager = allMissions[currentActiveLevel - 1];
                currentLevelManager.isDirectStarted = true;
                spawnState = currentLevelManager.levelStartPlayerSpawnState;
                NoActiveMissionPoint.gameObject.SetActive(false);
            }
        }
        else if (currentActiveLevel == 0)
        {
            NoActiveMissionPoint.gameObject.SetActive(true);
            currentAreaOfBreak = null;
        }

        // The player is spawned here only in free roam. With an active level, the level's spawn
        // state is stored but not applied in this method.
        if (currentActiveLevel == 0)
        {
            SpawnPlayer(spawnState);
        }
    }

    /// <summary>
    /// Like StopCurrentCar and CurrentCarDreaggFinish, looks for RCC_CarControllerV3 on the parent
    /// of currentCar and does nothing if it is absent.
    /// </summary>
    public void StopCarForMissionFail()
    {
        if (currentCar.transform.parent.GetComponent<RCC_CarControllerV3>())
        {
            currentCar.transform.parent.GetComponent<RCC_CarControllerV3>().StopForMissionFailDragg();
        }
    }


    public void StopCurrentCar()
    {
        if (currentCar.transform.parent.GetComponent<RCC_CarControllerV3>())
        {
            currentCar.transform.parent.GetComponent<RCC_CarControllerV3>().StopWithDrag();
        }
    }


    public void CurrentCarDreaggFinish()
    {
        if (currentCar.transform.parent.GetComponent<RCC_CarControllerV3>())
        {
            currentCar.transform.parent.GetComponent<RCC_CarControllerV3>().FinishTheDragg();
        }
    }


    /// <summary>
    /// Every spawn-point array used here must be non-empty. Random.Range(0, 0) returns 0, which is
    /// out of range for an empty array. Each spawn sets the static spawnState back to Default, so a
    /// later scene load spawns normally.
    /// </summary>
    public void SpawnPlayer(SpawnState state)
    {
        // A Default spawn lands on a random point from defaultSpawnPoints, taking its position and
        // rotation.
        if (state == SpawnState.Default)
        {
            spawnState = SpawnState.Default;
            // Position and rotation come from the same randomly picked point.
            Transform point = defaultSpawnPoints[UnityEngine.Random.Range(0, defaultSpawnPoints.Length)];
            player.transform.position = point.position;
            player.transform.eulerAngles = point.eulerAngles;
        }
        else if (state == SpawnState.LastPosition)
        {
            spawnState = SpawnState.Default;
            player.transform.position = lastPlayerPosition;
        }
        else if (state == SpawnState.Hospital)
        {
            spawnState = SpawnState.Default;
            Transform point = hospitalSpawnPoints[UnityEngine.Random.Range(0, hospitalSpawnPoints.Length)];
            player.transform.position = point.position;
            player.transform.eulerAngles = point.eulerAngles;
            // A hospital spawn costs 50 cash. UseResource clamps at zero, so a player holding 30
            // ends at 0.
            UseResource(ResourceType.Cash, 50);
        }
        else if (state == SpawnState.PoliceStation)
        {
            spawnState = SpawnState.Default;
            Transform point = policeStationSpawnPoints[UnityEngine.Random.Range(0, policeStationSpawnPoints.Length)];
            player.transform.position = point.position;
            player.transform.eulerAngles = point.eulerAngles;
            // A police station spawn costs 100 cash, with the same clamp at zero.
            UseResource(ResourceType.Cash, 100);
        }
        else if (state == SpawnState.Custom)
        {
            spawnState = SpawnState.Default;
            // Needs currentLevelManager and its customSpawnPoint, so this state only makes sense
            // while a level is active.
            player.transform.position = currentLevelManager.customSpawnPoint.position;
            player.transform.eulerAngles = currentLevelManager.customSpawnPoint.eulerAngles;
        }
        else if (state == SpawnState.DontOverride)
        {
            // Leaves the player where it is and only resets the state.
            spawnState = SpawnState.Default;
        }
    }

    private void Start()
    {
        // Captured before the night check below removes the lightmaps, so that
        // ToggleLightmaps(true) can still restore them.
        lightmapDataOriginal = LightmapSettings.lightmaps;

        // Baked lightmaps are kept for daytime and removed for night, as isDayTime's note says.
        if (isDayTime == false)
        {
            ToggleLightmaps(false);
        }
        // The time manager is initialized before the weather system.
        GetComponent<InGameTimeManager>().Initialize();
        GetComponent<WeatherManager>().InitializeWeatherSystem();
    }



    public void FirstLevelCompleted()
    {
        // Once saved, GameManagerInitialization stops forcing level 1 on load.
        PlayerPrefs.SetInt("Level1CompletedOnce", 1);
    }

    /// <summary>
    /// AA == 0 disables the Antialiasing effect on all three cameras, and any other value enables
    /// it. On car_Cam the component is searched in children, including inactive ones.
    /// </summary>
    public void SetGraphics()
    {
        if (AA == 0)
        {
            player_Cam.GetComponent<Antialiasing>().enabled = false;
            FPS_Cam.GetComponent<Antialiasing>().enabled = false;
            car_Cam.GetComponentInChildren<Antialiasing>(true).enabled = false;
        }
        else
        {
            player_Cam.GetComponent<Antialiasing>().enabled = true;
            FPS_Cam.GetComponent<Antialiasing>().enabled = true;
            car_Cam.GetComponentInChildren<Antialiasing>(true).enabled = true;
        }
    }

    /// <summary>
    /// Waits 5 s of real time, then flashes the ambient light white and grey twice at 0.1 s steps,
    /// then restarts itself by name. It repeats about every 5.3 s, ignores timeScale, and runs
    /// until stopped by name or until the object is disabled.
    /// </summary>
    IEnumerator Thunder()
    {
        yield return new WaitForSecondsRealtime(5f);
        RenderSettings.ambientLight = Color.white;
        yield return new WaitForSecondsRealtime(.1f);
        RenderSettings.ambientLight = Color.grey;
        yield return new WaitForSecondsRealtime(.1f);
        RenderSettings.ambientLight = Color.white;
        yield return new WaitForSecondsRealtime(.1f);
        RenderSettings.ambientLight = Color.grey;
        StartCoroutine("Thunder");
    }

    /// <summary>
    /// Goes through AddResource, so the coin sound, reward text, save and objective update all
    /// happen as for a real reward.
    /// </summary>
    public void AddingTestingMoney(int money)
    {
        AddResource(ResourceType.Cash, money);
        Debug.Log("add money");
    }

    /// <summary>
    /// Counts the displayed value up one unit per real-time tick, so it keeps running while the
    /// game is paused. Going from 100 to 103 shows 101, 102 and 103 over about 0.06 s. An unknown
    /// name throws at the SingleOrDefault result.
    /// </summary>
    public IEnumerator ContineousIncreaseCoinfashion(string _name, float _from, float _to)
    {
        PlayerInventory resource = playerInventory.SingleOrDefault(x => x.resourceName == _name);
        // Read once, so each tick sets the size to the original + 20 rather than growing it
        // further.
        int previousFontSize = resource.UIElements.resourceUI.fontSize;
        // The text ends on _to, the final value already stored in resourceValue.
        while (_from < _to)
        {
            yield return new WaitForSecondsRealtime(shortTimeDelay);
            // The last step stops on _to, also for fractions; a balance too large for a step of 1
            // to change goes straight to _to.
            _from = (_from + 1 > _from) ? Mathf.Min(_from + 1, _to) : _to;
            // this is the normal tick after some time
            resource.UIElements.resourceUI.text = resource.UIElements.resourceUITextPrefix + _from + resource.UIElements.resourceUITextSuffix;

            resource.UIElements.resourceUI.fontSize = previousFontSize + 20;
        }
        // After the count the size is set to 32, not back to the size read at the start. This also
        // happens when _from already equals _to and no tick ran.
        resource.UIElements.resourceUI.fontSize = 32;
    }

    /// <summary>
    /// Plays the coin sound on every call, even when the name is not in the inventory. A positive
    /// cash gain sets the reward text. The matching balance is updated and saved. With an active
    /// level, a level objective with the same name also grows by the same amount.
    /// </summary>
    public void AddResource(string name, float value)
    {
        audioManager[0].Play();// money sound when u complete a mission (Coin sound)

        if (name == ResourceType.Cash && value > 0.0f)
        {
            uicontroller.rewardText.text = "Reward : " + value.ToString() + "$";
        }

        PlayerInventory resource = playerInventory.SingleOrDefault(x => x.resourceName == name);
        if (resource != null)
        {
            resource.resourceValue += value; // if he collect coin the resourceval increase

            if (resource.UIElements.resourceUI)
            {

                if (name == ResourceType.Cash)
                {
                    // The counter starts at the old balance. resourceValue already holds the new
                    // total, so saves and reads during the animation see the final amount.
                    StartCoroutine(ContineousIncreaseCoinfashion(name, resource.resourceValue - value, resource.resourceValue));
                }
                else
                {
                    resource.UIElements.resourceUI.text = resource.UIElements.resourceUITextPrefix + resource.resourceValue + resource.UIElements.resourceUITextSuffix;
                }
            }

            // Saved under resourceName, which for cash is the same key Awake loads.
            PlayerPrefs.SetFloat(resource.resourceName, resource.resourceValue);
            Debug.Log("paisa yaha se milra hai");
        }
        // This step does not depend on the inventory lookup, so a name with no inventory entry can
        // still advance an objective.
        if (currentActiveLevel > 0)
        {
            if (currentLevelManager.levelObjectives.Count > 0)
            {
                // Objectives are matched by objectiveName with SingleOrDefault, so duplicate
                // objective names throw. Example: required 500 and current 400, then a gain of 150
                // gives 550; 550 - 150 = 400 is below 500, so the event fires.
                if (currentLevelManager.levelObjectives.SingleOrDefault(x => x.objectiveName == name) != null)
                {
                    LevelManager.LevelObjectives levelObjective = currentLevelManager.levelObjectives.SingleOrDefault(x => x.objectiveName == name);
                    if (levelObjective != null)
                    {
                        levelObjective.currentValue += value;
                        if (levelObjective.UIElements.resourceUIText)
                        {
                            levelObjective.UIElements.resourceUIText.text = levelObjective.UIElements.resourceUITextPrefix + levelObjective.currentValue;
                        }
                        // Fires once, on the gain that reaches or passes the required value.
                        if (levelObjective.currentValue >= levelObjective.requiredValue && levelObjective.currentValue - value < levelObjective.requiredValue)
                        {
                            levelObjective.onFulfilledEvent.Invoke();
                        }
                        // May start LevelComplete if every objective that completes the level is
                        // now met.
                        CheckObjectives();
                    }
                }
            }
        }
    }


    /// <summary>
    /// Subtracts without checking that enough is held and clamps at zero, so callers check
    /// affordability first. Example: 30 cash minus 50 stores 0. Cash changes also refresh the
    /// shop's money display, but without the counting animation AddResource uses.
    /// </summary>
    public void UseResource(string name, float value)
    {
        PlayerInventory resource = playerInventory.SingleOrDefault(x => x.resourceName == name);
        if (resource != null)
        {
            resource.resourceValue -= value; // if he use coins or lockpick
            if (resource.resourceValue < 0)
            {
                resource.resourceValue = 0;
            }
            if (resource.UIElements.resourceUI)
            {
                resource.UIElements.resourceUI.text = resource.UIElements.resourceUITextPrefix + resource.resourceValue + resource.UIElements.resourceUITextSuffix;
            }
            PlayerPrefs.SetFloat(resource.resourceName, resource.resourceValue);


            if (name == ResourceType.Cash)
            {
                _shopmanager.ShowAndUpdateTotalMoneyYouHave();
            }
        }
    }
    /// <summary>
    /// Returns 0 for a name not in the inventory, which reads the same as an empty balance.
    /// </summary>
    public float CheckResourceValue(string name)
    {
        PlayerInventory resource = playerInventory.SingleOrDefault(x => x.resourceName == name);
        if (resource != null)
        {
            return resource.resourceValue;
        }
        return 0.0f;
    }

    /// <summary>
    /// Zeroes the world manager's pedestrian and traffic counts first. Entering FPS only shows
    /// uicontroller.fps_beta, and the switch itself starts from SwitchCamera_BetaAccept; leaving
    /// FPS starts the transition at once.
    /// </summary>
    public void SwitchCamera_Player() //For Player Button
    {
        wm.currentPedestrians = 0;
        wm.currentTrafficCars = 0;

        if (viewType != ViewType.FPS)
        {
            uicontroller.fps_beta.SetActive(true);
        }
        else
        {
            StartCoroutine("SwitchFPSTransition");
        }
    }

    // Car Horn

    public void CarHorn()
    {
        // Any HornStart coroutine started by name on that CarScript is stopped before PlayHorn is
        // called.
        if (currentCar)
        {
            currentCar.GetComponent<EnterCar>().PlayerVehicleRoot.GetComponent<CarScript>().StopCoroutine("HornStart");
            currentCar.GetComponent<EnterCar>().PlayerVehicleRoot.GetComponent<CarScript>().PlayHorn();
        }
    }

    //ForDebuggingWhenSwitchingIntoFPSMode
    public void SwitchCamera_BetaAccept()
    {
        StartCoroutine("SwitchFPSTransition");
        
    }

    /// <summary>
    /// Going into FPS, it first puts the third-person camera in its FPSSwitch state and waits 1 s.
    /// Then the fade tween plays, the cameras and controllers swap after 0.5 s, and the tween plays
    /// again. These waits use scaled time and stall while timeScale is 0.
    /// </summary>
    public IEnumerator SwitchFPSTransition()
    {
        if (viewType != ViewType.FPS)
        {
            player_Cam.GetComponent<v3rdPersonCamera>().ChangeState("FPSSwitch", true);
            yield return new WaitForSeconds(1f);
        }

        // The two tween calls bracket the swap, so the camera change happens behind the fade
        // panel.
        uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(CAMERA_SWITCH_DELAY);
        if (viewType != ViewType.FPS)
        {
            player_Cam.GetComponent<Camera>().enabled = false;
            player_Cam.transform.GetChild(0).GetComponent<Camera>().enabled = false;
            player_Cam.SetActive(false);
            // In FPS the character strafes and RigidbodyFirstPersonController takes over movement;
            // leaving FPS disables that controller again.
            playerObject.GetComponent<vTopDownController>().strafing = true;
            playerObject.GetComponent<RigidbodyFirstPersonController>().enabled = true;
            uicontroller.CrossHair.SetActive(true);
            FPS_Cam.SetActive(true);
            minimapCam.GetComponent<miniCameraScript>().TD_Cam = FPS_Cam.transform;
            viewType = ViewType.FPS;
        }
        else if (viewType == ViewType.FPS)
        {
            FPS_Cam.SetActive(false);
            minimapCam.GetComponent<miniCameraScript>().TD_Cam = player_Cam.transform;
            player_Cam.GetComponent<Camera>().enabled = true;
            player_Cam.transform.GetChild(0).GetComponent<Camera>().enabled = true;
            player_Cam.SetActive(true);
            // Strafing is turned back off only when no ranged weapon is equipped, so an armed
            // player stays in strafe mode.
            if (!player.currentRangedWeapon)
            {
                playerObject.GetComponent<vTopDownController>().strafing = false;
            }
            playerObject.GetComponent<RigidbodyFirstPersonController>().enabled = false;
            uicontroller.CrossHair.SetActive(false);

            // systemMemorySize is in megabytes. Devices at or below the low-end RAM threshold get
            // a 30 far clip, those at or below mid-end get 55, and others get 120.
            // SetStrafingSettings uses the same table when strafing ends.
            if (SystemInfo.systemMemorySize <= ConstantCloths.RamForLowEnd)
            {

                
                player_Cam.GetComponent<v3rdPersonCamera>().ChangeState("lowEnd", true);
                player_Cam.GetComponent<Camera>().farClipPlane = 30;
            }
            else if (SystemInfo.systemMemorySize <= ConstantCloths.RamForMidEnd)
            {
                player_Cam.GetComponent<v3rdPersonCamera>().ChangeState("MidEnd", true);
                player_Cam.GetComponent<Camera>().farClipPlane = 55;
            }
            else
            {                
                player_Cam.GetComponent<v3rdPersonCamera>().ChangeState("Default", true);
                player_Cam.GetComponent<Camera>().farClipPlane = 120;
            }


            viewType = ViewType.TD;
        }
        uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

    public void CallCompleteFade()
    {
        StartCoroutine("CallingFade");
    }

    /// <summary>
    /// Plays the fade tween twice, 0.5 s of real time apart, so it also works while the game is
    /// paused.
    /// </summary>
    IEnumerator CallingFade()
    {
        uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSecondsRealtime(0.5f);
        uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

    /// <summary>
    /// Kills count only while a level is active; each one is followed by the kill-all completion
    /// check.
    /// </summary>
    public void EnemyKilled()
    {
        Debug.Log(currentActiveLevel);
        if (currentActiveLevel > 0)
        {
            currentLevelManager.enemiesDefeated++;
            CheckObjectivesPuranaWala();
            Debug.Log("from game manager : " + currentLevelManager.enemiesDefeated);
        }
    }

    /// <summary>
    /// Braking raises the vehicle rigidbody's drag to 0.5, and releasing sets it to 0.05. The brake
    /// light follows val through the CarScript found on currentCar or its parents.
    /// </summary>
    public void CarBrake(bool val)
    {
        if (val == true)
        {
            currentCar.GetComponent<EnterCar>().PlayerVehicleRoot.rg.drag = 0.5f;
        }
        else if (val == false)
        {
            currentCar.GetComponent<EnterCar>().PlayerVehicleRoot.rg.drag = 0.05f;
        }
        currentCar.GetComponentInParent<CarScript>().BrakeLight(val);
    }


    /// <summary>
    /// Sets the vehicle rigidbody's drag directly to the given value, with no brake-light change.
    /// </summary>
    public void SetHandBrake(float val)
    {
        currentCar.GetComponent<EnterCar>().PlayerVehicleRoot.rg.drag = val;
    }


    /// <summary>
    /// this will check for the objective of the mission called kill all target, in that mission, there are kill targets for just one mission and its called kill all, so 
    /// some of the shared functionalities are written in new function, works peefectly fine
    /// </summary>
    public void CheckObjectivesPuranaWala()
    {
        // Completion needs allKilledComplete and an exact match between enemiesDefeated and
        // levelEnemies. Within this class the count only grows by one per kill, so it reaches the
        // target exactly once.
        if (currentActiveLevel > 0)
        {
            if (currentLevelManager.allKilledComplete)
            {
                if (currentLevelManager.enemiesDefeated == currentLevelManager.levelEnemies)
                {
                    StartCoroutine("LevelComplete", 1);
                }
            }
        }
    }

    /// <summary>
    /// this will increment objective value and then check it with the CheckObjectives(); function
    /// </summary>
    /// <param name="name"></param>
    /// <param name="value"></param>
    public void IncrementObjective(string name, float value)
    {

        // Unlike the objective step in AddResource, this also shows the objective's UI object and
        // appends the suffix to its text.
        if (currentActiveLevel > 0)
        {
            if (currentLevelManager.levelObjectives.Count > 0)
            {

                LevelManager.LevelObjectives levelObjective = currentLevelManager.levelObjectives.SingleOrDefault(x => x.objectiveName == name);
                if (levelObjective != null)
                {
                    levelObjective.currentValue += value;
                    if (levelObjective.UIElements.resourceUI)
                    {
                        levelObjective.UIElements.resourceUI.SetActive(true);
                    }
                    if (levelObjective.UIElements.resourceUIText)
                    {
                        levelObjective.UIElements.resourceUIText.text = levelObjective.UIElements.resourceUITextPrefix + levelObjective.currentValue + levelObjective.UIElements.resourceUITextSuffix;
                    }
                    // Fires only on the step that crosses the target. With required 3, going from
                    // 2 to 3 fires because 3 - 1 = 2 is below 3; going from 3 to 4 does not.
                    if (levelObjective.currentValue >= levelObjective.requiredValue && levelObjective.currentValue - value < levelObjective.requiredValue)
                    {
                        levelObjective.onFulfilledEvent.Invoke();
                    }
                }

                // Runs even when no objective matched the name.
                CheckObjectives();
            }
        }
    }

    /// <summary>
    /// checks whether all objectives of the current mission that complete the level are fulfilled, 
    /// and completes the level if they are
    /// </summary>
    public void CheckObjectives()
    {
        // Returns at once in free roam or when the level does not use objectives for completion.
        if (currentActiveLevel > 0)
        {
            if (!currentLevelManager.useObjectivesForLevelComplete)
                return;
        }
        else
        {
            return;
        }

        bool resourcesAreFulfilled = true;
        if (currentActiveLevel > 0)
        {
            // Only objectives flagged levelCompleteIfFulfilled count, and the loop stops at the
            // first unmet one. If none are flagged the flag stays true and the level completes.
            for (int i = 0; i < currentLevelManager.levelObjectives.Count && resourcesAreFulfilled != false; i++)
            {
                if (currentLevelManager.levelObjectives[i].levelCompleteIfFulfilled)
                {
                    if (currentLevelManager.levelObjectives[i].currentValue < currentLevelManager.levelObjectives[i].requiredValue)
                    {
                        resourcesAreFulfilled = false;
                    }
                }
            }

            if (resourcesAreFulfilled)
            {
                // Started by name with a 1 s delay, which LevelComplete waits in real time.
                StartCoroutine("LevelComplete", 1);
            }
        }
    }

    /// <summary>
    /// Brings back the in-game UI and frees movement after the diner panel closes.
    /// </summary>
    void OpenControlsAfterUseItem()
    {
        uicontroller.InGameUI.SetActive(true);
        LockUnlockPlayerMovement(false);
    }

    /// <summary>
    /// Acts on currentItem by its Item_Type. It handles health or drink use, one-time unlocks for
    /// the diner, hospital and ATM, and buying lock picks and melee, throwable or ranged weapons.
    /// Unlocks end the current step through LevelComplete_Direct(1).
    /// </summary>
    public void UseItem()
    {
        if (currentItem)
        {
            if (currentItem.incrementObjective)
            {
                IncrementObjective(currentItem.objectiveName, 1);
            }

            if (currentItem.Item_Type == vHealthItem.ItemType.Drink_Item || currentItem.Item_Type == vHealthItem.ItemType.MealHealth)
            {
                vCharacter v = playerObject.GetComponent<vCharacter>();
                // Healing only happens below max health and is capped at max. At 80 of 100, a
                // 30-point item leaves 100.
                if (v.currentHealth < v.maxHealth)
                {
                    HealthConsumed++;
                    v.currentHealth += currentItem.value;
                    if (v.currentHealth > v.maxHealth)
                    {
                        v.currentHealth = v.maxHealth;
                    }

                    currentItem.hud.GetComponent<vHUDController>().GetHealth(v.currentHealth);

                    // The diner juice path is chosen by the GameObject name "Juice" together with
                    // the MealHealth type. It charges item_cost, closes the buy UI and frees the
                    // controls.
                    if (currentItem.gameObject.name == "Juice" && currentItem.Item_Type == vHealthItem.ItemType.MealHealth)
                    {
                        UseResource(ResourceType.Cash, currentItem.item_cost);
                        currentItem.buyButton.SetActive(false);
                        currentItem.buyText.text = string.Empty;
                        OpenControlsAfterUseItem();
                        // The first meal bought unlocks meals and completes the step; the saved
                        // flag stops it from firing again.
                        if (PlayerPrefs.GetInt("MealHealthUnlocked", 0) == 0)
                        {
                            currentItem.UnlockedMeal();
                            LevelComplete_Direct(1);

                        }
                        currentItem.DinerFood_Panel.SetActive(false);
                    }
                    else
                    {
                        currentItem.RewardedPanel_Health.SetActive(false);
                        currentItem.rewardedText_Health.text = string.Empty;
                    }
                    currentItem.GetComponent<AudioSource>().Play();
                    // Fires when the running use count equals the item's noOfBought exactly;
                    // ThisBought fires on every use.
                    if (HealthConsumed == currentItem.noOfBought)
                    {
                        currentItem.NoOfBought.Invoke();
                    }
                    currentItem.ThisBought.Invoke();



                    // The hospital unlock is also found by GameObject name and fires once per
                    // save, per the HospitalUnlocked flag.
                    if (currentItem.gameObject.name == "health" && PlayerPrefs.GetInt("HospitalUnlocked", 0) == 0)
                    {
                        currentItem.UnlockedHospital();
                        LevelComplete_Direct(1);
                    }
                }
            }
            else if (currentItem.Item_Type == vHealthItem.ItemType.ATM_Machine)
            {
                // An ATM only does something the first time, unlocking ATMs and completing the
                // step.
                if (PlayerPrefs.GetInt("ATMUnlocked", 0) == 0)
                {
                    currentItem.UnlockedATMs();
                    LevelComplete_Direct(1);
                }
            }
            else if (currentItem.Item_Type == vHealthItem.ItemType.LockPick)
            {
                // The value is cast to int before it is added.
                AddResource(ResourceType.LockPicks, (int)currentItem.value);
                UseResource(ResourceType.Cash, currentItem.item_cost);
                currentItem.GetComponent<AudioSource>().Play();
                currentItem.GetComponent<Collider>().enabled = false;
                Debug.Log("yaha se false kardia");
                currentItem.buyButton.SetActive(false);
                currentItem.buyText.text = string.Empty;
                // The collider stays disabled until the item's ActivateItemUse runs one second
                // later in scaled time.
                currentItem.Invoke("ActivateItemUse", 1f);

            }
            else if (currentItem.Item_Type == vHealthItem.ItemType.MeleeWeapon)
            {
                // Melee weapons are checked for cash before anything changes. If short, only the
                // short-of-money panel is shown.
                if (CheckResourceValue(ResourceType.Cash) < currentItem.item_cost)
                {
                    uicontroller.ShortOfMoneyPanel.SetActive(true);
                    return;
                }
                currentItem.GetComponent<AudioSource>().Play();
                currentItem.GetComponent<Collider>().enabled = false;
                Debug.Log("yaha se false kardia");
                currentItem.buyButton.SetActive(false);
                currentItem.buyText.text = string.Empty;
                currentItem.Invoke("ActivateItemUse", 1f);
                // buyid indexes player.PlayerWeapons, so it must match the player's weapon order.
                player.PlayerWeapons[currentItem.buyid].W_IsAvailable = true;
                UseResource(ResourceType.Cash, currentItem.item_cost);
            }
            else if (currentItem.Item_Type == vHealthItem.ItemType.ThrowWeapon)
            {
                // The price checked is the one that will be charged, full or quarter. A 400 item
                // already owned needs only 100.
                if (CheckResourceValue(ResourceType.Cash) < (player.PlayerWeapons[currentItem.buyid].W_IsAvailable ? currentItem.item_cost / 4f : currentItem.item_cost))
                {
                    uicontroller.ShortOfMoneyPanel.SetActive(true);
                    return;
                }
                currentItem.GetComponent<AudioSource>().Play();
                currentItem.GetComponent<Collider>().enabled = false;
                Debug.Log("yaha se false kardia");
                currentItem.buyButton.SetActive(false);
                currentItem.buyText.text = string.Empty;
                currentItem.Invoke("ActivateItemUse", 1f);

                // The first purchase charges full price and fills ammo. Buying it again is a
                // refill at the quarter price the buy panel shows; a 400 cost becomes 100.
                if (!player.PlayerWeapons[currentItem.buyid].W_IsAvailable)
                {
                    UseResource(ResourceType.Cash, currentItem.item_cost);
                    player.PlayerWeapons[currentItem.buyid].W_IsAvailable = true;

                    player.PlayerWeapons[currentItem.buyid].TW_TotalAmmo = player.PlayerWeapons[currentItem.buyid].TW_TotalAmmo_MAX;
                }
                else
                {
                    UseResource(ResourceType.Cash, currentItem.item_cost / 4f);
                    player.PlayerWeapons[currentItem.buyid].TW_TotalAmmo = player.PlayerWeapons[currentItem.buyid].TW_TotalAmmo_MAX;
                }
                currentItem.ThisBought.Invoke();
            }
            else if (currentItem.Item_Type == vHealthItem.ItemType.RangedWeapon)
            {
                // Needs cash for the price to pay: item_cost, or the quarter refill price for an
                // owned weapon.
                if (playerInventory.SingleOrDefault(x => x.resourceName == ResourceType.Cash).resourceValue >= (player.PlayerWeapons[currentItem.buyid].W_IsAvailable ? currentItem.item_cost / 4f : currentItem.item_cost))
                {
                    currentItem.GetComponent<AudioSource>().Play();
                    currentItem.GetComponent<Collider>().enabled = false;
                    Debug.Log("yaha se false kardia");
                    currentItem.buyButton.SetActive(false);
                    currentItem.buyText.text = string.Empty;
                    currentItem.Invoke("ActivateItemUse", 1f);

                    // The first purchase fills current ammo from RW_TotalAmmo. A refill instead
                    // raises RW_TotalAmmo to RW_TotalAmmo_MAX and leaves current ammo unchanged.
                    if (!player.PlayerWeapons[currentItem.buyid].W_IsAvailable)
                    {
                        UseResource(ResourceType.Cash, currentItem.item_cost);
                        player.PlayerWeapons[currentItem.buyid].W_IsAvailable = true;

                        player.PlayerWeapons[currentItem.buyid].RW_CurrentAmmo = player.PlayerWeapons[currentItem.buyid].RW_TotalAmmo;
                    }
                    else
                    {
                        UseResource(ResourceType.Cash, currentItem.item_cost / 4f);
                        player.PlayerWeapons[currentItem.buyid].RW_TotalAmmo = player.PlayerWeapons[currentItem.buyid].RW_TotalAmmo_MAX;
                    }
                    currentItem.ThisBought.Invoke();
                }
                else
                {
                    uicontroller.ShortOfMoneyPanel.SetActive(true);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Waits in real time so it still runs while paused, then freezes time. It completes and clears
    /// the current level, shows the completion UI, saves the day-cycle time under "CurrentTime" and
    /// shows an interstitial and a large banner ad. currentActiveLevel is not changed here.
    /// </summary>
    public IEnumerator LevelComplete(int delay)
    {
        yield return new WaitForSecondsRealtime(delay);
        Time.timeScale = 0;
        if (currentActiveLevel > 0)
        {
            currentLevelManager.OnLevelComplete();
            currentLevelManager = null;
        }
       
        uicontroller.LevelComplete();
        PlayerPrefs.SetFloat("CurrentTime", GetComponent<InGameTimeManager>().CurrentCycleTime);

        Debug.Log("ADS : level complete");
        ConsoliAds.Instance.ShowInterstitial(4);
        AdsManager.instance.ShowAdmobBannerLarge();
    }

     
    /// <summary>
    /// Runs once because of isFailed. It halves time speed, greys the live camera, hides the panels
    /// that could overlap, and animates the wasted text. It waits 5 s of real time, then shows the
    /// failure UI, freezes time and logs a custom analytics event.
    /// </summary>
    public IEnumerator Wasted()
    {
        if (!isFailed)
        {
            isFailed = true;
            Time.timeScale = 0.5f;
            if (viewType != ViewType.FPS)
            {
                if (player_Cam.activeSelf)
                    player_Cam.GetComponent<explicitchanger>().GreyScaleColorOnOff(0);

                if (car_Cam.activeSelf)
                    car_Cam.GetComponentInChildren<explicitchanger>().GreyScaleColorOnOff(0);
            }
            else if (FPS_Cam.activeSelf)
            {
                FPS_Cam.GetComponent<explicitchanger>().GreyScaleColorOnOff(0);
            }

            uicontroller.controls.SetActive(false);
            uicontroller.rewardedPanel.SetActive(false);
            uicontroller.rewardATMPanel.SetActive(false);
            uicontroller.LevelCompletePanel.SetActive(false);
            uicontroller.PointOfObjPanel.SetActive(false);

            uicontroller.wastedText.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            
            yield return new WaitForSecondsRealtime(5f);
            uicontroller.wastedText.gameObject.SetActive(false);
            
            uicontroller.LevelFailed();
            Time.timeScale = 0f;
            AnalyticsEvent.Custom("Wasted_Killed");
        }
    }

    /// <summary>
    /// Closes the completion panel and restores controls, movement and the minimap.
    /// </summary>
    public void ContinueAfterMission()
    {
        uicontroller.LevelCompletePanel.SetActive(false);
        uicontroller.controls.SetActive(true);
        LockUnlockPlayerMovement(false);
        minimapCam.SetActive(true);
    }
    /// <summary>
    /// The delay uses scaled time, so it does not advance while timeScale is already 0. In a level,
    /// the level's fail handler runs and the reference is cleared; in free roam, the next spawn is
    /// set to the hospital.
    /// </summary>
    public IEnumerator LevelFailed(int delay)
    {

        yield return new WaitForSeconds(delay);
        if (playerObject)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 0f;
        }

        if (currentActiveLevel > 0)
        {
            currentLevelManager.OnLevelFail();
            currentLevelManager = null;
        }
        else
        {
            spawnState = SpawnState.Hospital;
        }
        uicontroller.LevelFailed();
    }

    /// <summary>
    /// Started by name, so StopCoroutine("LevelComplete") can cancel it during the delay.
    /// </summary>
    public void LevelComplete_Direct(int delay)
    {
        StartCoroutine("LevelComplete", delay);
    }

    public void LevelFailed_Direct(int delay)
    {
        // Controls are hidden at once, before the delayed failure screen.
        uicontroller.controls.SetActive(false);
        StartCoroutine("LevelFailed", delay);
    }


    /// <summary>
    /// val becomes timeScale, so 0 pauses and 1 resumes normal speed; the same value is passed to
    /// the top-down controller.
    /// </summary>
    public void PauseGame(int val)
    {
        playerObject.GetComponent<vTopDownController>().PauseGame(val);
        Time.timeScale = val;
    }


    public void ConversationComplete()
    {
        // Callbacks go to the area of break first, then to the current level, and finally to the
        // free-roam point when no level is active.
        if (currentAreaOfBreak != null)
        {
            currentAreaOfBreak.ConversationCompleted_OK();
        }
        else if (currentAreaOfBreak == null && currentLevelManager)
        {
            currentLevelManager.ConversationCompleted_OK();
        }
        else if (currentActiveLevel == 0 && currentAreaOfBreak == null)
        {
            NoActiveMissionPoint.ConversationCompleted_OK();
        }

        // After routing, it stops the typing effect, calls GreyScaleColorOnOff(1) on the cameras
        // and turns their blur off. FPS_Cam's greyscale call is made only while it is active.
        uicontroller.typeConvo.Stop();



        player_Cam.GetComponent<explicitchanger>().GreyScaleColorOnOff(1);
        player_Cam.GetComponent<BlurOptimized>().enabled = false;
        if (FPS_Cam.activeSelf)
        {
            FPS_Cam.GetComponent<explicitchanger>().GreyScaleColorOnOff(1);
        }
        FPS_Cam.GetComponent<BlurOptimized>().enabled = false;
    }

    public void ConversationUpdate()
    {
        // Same routing order as ConversationComplete, for text refreshes instead of completion.
        if (currentAreaOfBreak != null)
        {
            currentAreaOfBreak.UpdatePointText();
        }
        else if (currentAreaOfBreak == null && currentLevelManager)
        {
            currentLevelManager.UpdateLevelDescription();
        }
        else if (currentActiveLevel == 0 && currentAreaOfBreak == null)
        {
            NoActiveMissionPoint.UpdatePointText();
        }
    }




    public void SummaryPointUpdate(string SummaryText)
    {
        // The text is assigned first either way. Null hides the panel, and any other value shows
        // it unless GameVideoMode is set.
        uicontroller.SummaryPointText.text = SummaryText;

        if (SummaryText != null)
        {
            if (!GameVideoMode)
            {
                uicontroller.SummaryPointUI.SetActive(true);    
            }
        }
        else
        {
            uicontroller.SummaryPointUI.SetActive(false);
        }
    }

    /// <summary>
    /// true locks movement. In FPS it also makes the rigidbody kinematic and disables the
    /// first-person controller. Locking clears the sprint flags, and unlocking does not restore
    /// them.
    /// </summary>
    public void LockUnlockPlayerMovement(bool val)
    {
        playerObject.GetComponent<vThirdPersonMotor>().LockMovement = val;
        if (viewType == ViewType.FPS)
        {
            playerObject.GetComponent<Rigidbody>().isKinematic = val;
            playerObject.GetComponent<RigidbodyFirstPersonController>().enabled = !val;
        }
        if (val == true)
        {
            player.GetComponent<vTopDownController>()._boooTaiz = false;
            player.GetComponent<vTopDownController>().canSprint = false;
        }
    }
    /// <summary>
    /// This and the wrappers below are button hooks that forward directly to PlayerScript or the
    /// top-down controller.
    /// </summary>
    public void Player_SwitchMeleeWeapon()
    {
        player.NextMeleeWeapon();
    }

    public void Player_SwitchRangedWeapon()
    {
        player.NextRangedWeapon();
    }

    public void Player_SwitchThrowableWeapon()
    {
        player.NextThrowableWeapon();
    }

    public void Player_SpecialAttack()
    {
        player.SpecialAttack();
    }

    public void Player_WalkRun()
    {
        playerObject.GetComponent<vTopDownController>().WalkRun();
    }

    public void Player_PauseInvector(int val)
    {
        playerObject.GetComponent<vTopDownController>().PauseGame(val);
    }

    public void Player_Firing(bool val)
    {
        if (val)
        {
            player.Firing();
        }
        else
        {
            player.StopFiring();
        }

    }

    public void Player_MeleeAttackStart()
    {
        player.MeleeAttack_Start();
    }

    public void Player_ThrowWeaponAttackStart()
    {
        player.ThrowWeaponAttack_Start();
    }
    public void W_SwitchWeapon()
    {
    }

    public void W_UseRangedWeapon(bool isUsing)
    {
        player.W_UseRangedWeapon(isUsing);
    }

    public void W_ReloadWeapon()
    {
        player.W_Reload();
    }
    public void DimDirectionalLight()
    {
    }


    public void TESTINGnextbuildmecheckkarnahai()
    {
    }
    /// <summary>
    /// At full intensity it fades down by 0.05 every 0.05 s and clamps at 0. Below full it fades
    /// back up and clamps at the original. An intensity above the original is left alone. Example:
    /// from 1.0, twenty steps reach 0.
    /// </summary>
    IEnumerator DimDL()
    {
        if (MainDirectionalLight.intensity == MDL_OriginalIntensity)
        {
            while (MainDirectionalLight.intensity > 0)
            {
                yield return new WaitForSeconds(mediumLongTimeDealy / 2);
                MainDirectionalLight.intensity -= mediumLongTimeDealy / 2;
            }
            if (MainDirectionalLight.intensity < 0)
            {
                MainDirectionalLight.intensity = 0;
            }
        }
        else if (MainDirectionalLight.intensity < MDL_OriginalIntensity)
        {
            while (MainDirectionalLight.intensity < MDL_OriginalIntensity)
            {
                yield return new WaitForSeconds(mediumLongTimeDealy / 2);
                MainDirectionalLight.intensity += mediumLongTimeDealy / 2;
            }
            if (MainDirectionalLight.intensity > MDL_OriginalIntensity)
            {
                MainDirectionalLight.intensity = MDL_OriginalIntensity;
            }
        }
    }
    public void SkipCutScene()
    {
        // Needs an active level: it indexes allMissions with currentActiveLevel - 1.
        allMissions[currentActiveLevel - 1].SkipCutScene();
    }

    public void ResetLevelState()
    {
        // Both values are static, so the next load after this call spawns normally in free roam.
        spawnState = SpawnState.Default;
        currentActiveLevel = 0;
    }



    /// <summary>
    /// this enables or disables melee/ranged combat
    /// </summary>
    /// <param name="state"></param>
    public void ToggleStrafingState(bool state)
    {
        // Sets strafing explicitly, while ToggleStrafing below flips the current value; both then
        // apply the matching camera and UI settings.
        playerObject.GetComponent<vTopDownController>().strafing = state;
        SetStrafingSettings(state);
    }


    public void ToggleStrafing()
    {
        playerObject.GetComponent<vTopDownController>().strafing = !playerObject.GetComponent<vTopDownController>().strafing; 
        SetStrafingSettings(playerObject.GetComponent<vTopDownController>().strafing);

    }

    /// <summary>
    /// Strafing on switches the camera to its Strafing state, uses an 80 far clip below the high
    /// RAM tier, drives the animator's MoveStrafe_ID from the weapon, and shows the crosshair. Off
    /// restores the RAM-tier camera, zeroes MoveStrafe_ID and hides the crosshair. Both hide the
    /// weapon's laser mesh.
    /// </summary>
    public void SetStrafingSettings(bool state)
    {
        if (state)
        {
            player_Cam.GetComponent<v3rdPersonCamera>().ChangeState("Strafing", true);

            if (SystemInfo.systemMemorySize <= ConstantCloths.RamForLowEnd)
            {
                player_Cam.GetComponent<Camera>().farClipPlane = 80;
            }
            else if (SystemInfo.systemMemorySize <= ConstantCloths.RamForMidEnd)
            {
                player_Cam.GetComponent<Camera>().farClipPlane = 80;
            }
            else
            {
                player_Cam.GetComponent<Camera>().farClipPlane = 120;
            }

            if (player.PlayerWeapons[player.CurrentEquippedWeapon].GetComponent<PlayerWeaponObject>().laserMesh)
            {
                player.PlayerWeapons[player.CurrentEquippedWeapon].GetComponent<PlayerWeaponObject>().laserMesh.SetActive(false);
            }
            player.GetComponent<Animator>().SetFloat("MoveStrafe_ID", player.PlayerWeapons[player.CurrentEquippedWeapon].W_Locomotion_Strafe_MoveID);
            uicontroller.CrossHair.SetActive(true);
            // Weapon slots 4 and 2 turn on hand IK, each with its own left-hand local offset.
            // Strafing off turns IK back off for those slots.
            if (player.CurrentEquippedWeapon == 4)
            {
                _IKSnaping.useIK = true;
                _IKSnaping.StratureLeftPoint.transform.localPosition  = new Vector3(0.0179f, 0.153f, 0.034f);
            }
            if (player.CurrentEquippedWeapon == 2)
            {
                _IKSnaping.useIK = true;
                _IKSnaping.StratureLeftPoint.transform.localPosition = new Vector3(0.0259f, -0.093f, 0.0362f);
            }
        }
        else
        {
            if (SystemInfo.systemMemorySize <= ConstantCloths.RamForLowEnd)
            {
                player_Cam.GetComponent<v3rdPersonCamera>().ChangeState("lowEnd", true);
                player_Cam.GetComponent<Camera>().farClipPlane = 30;
            }
            else if (SystemInfo.systemMemorySize <= ConstantCloths.RamForMidEnd)
            {
                player_Cam.GetComponent<v3rdPersonCamera>().ChangeState("MidEnd", true);
                player_Cam.GetComponent<Camera>().farClipPlane = 55;
            }
            else
            {
                player_Cam.GetComponent<v3rdPersonCamera>().ChangeState("Default", true);
                player_Cam.GetComponent<Camera>().farClipPlane = 120;
            }

             if (player.PlayerWeapons[player.CurrentEquippedWeapon].GetComponent<PlayerWeaponObject>().laserMesh)
            {
                player.PlayerWeapons[player.CurrentEquippedWeapon].GetComponent<PlayerWeaponObject>().laserMesh.SetActive(false);
            }
            if (player.CurrentEquippedWeapon == 4 || player.CurrentEquippedWeapon == 2)
            {
                _IKSnaping.useIK = false;
            }
            player.GetComponent<Animator>().SetFloat("MoveStrafe_ID", 0);
            uicontroller.CrossHair.SetActive(false);
        }
    }


    public void SetWallClipping(bool val)
    {
        // Sets the third-person camera's isCull flag to val.
        player_Cam.GetComponent<v3rdPersonCamera>().isCull = val;
    }


    public void BrakeLightSet(bool val)
    {
        // Only the brake light changes, unlike CarBrake, which also sets drag.
        currentCar.GetComponentInParent<CarScript>().BrakeLight(val);
    }
}
