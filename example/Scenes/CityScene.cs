// Scene 1, the open city: the core objects its scripts use (GameManager, UIController, the player, its cameras,
// the HUD, the first mission); each job's part of the city is built in its own file (City.*.cs).
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

namespace Example
{
    public static partial class CityScene
    {
        /// <summary>
        /// Shared by every City.*.cs part; Build fills them, so a part that reads one must run
        /// after the method that sets it.
        /// </summary>
        public static GameObject Canvas, World, Player, PlayerCam, FpsCam, CarCam, HUD;
        public static GameManager GM;
        public static UIController UI;
        public static PlayerScript PS;
        public static WorldManager WM;
        public static LevelManager Mission1;
        /// <summary>Scripts whose unset engine-object fields get blank placeholders at the end of the build.</summary>
        public static readonly System.Collections.Generic.List<Component> WithBlanks = new System.Collections.Generic.List<Component>();

        /// <summary>
        /// Partial declarations: one with no implementing body anywhere is dropped by the compiler
        /// together with its call in Build.
        /// </summary>
        static partial void BuildMissions();
        static partial void BuildBuyPoints();
        static partial void BuildShops();
        static partial void BuildCars();
        static partial void BuildWater();
        static partial void BuildWeapons();
        static partial void BuildCityLife();
        static partial void BuildEnemies();
        static partial void BuildRides();
        static partial void BuildWeather();
        static partial void BuildStore();
        static partial void BuildHelpers();

        /// <summary>
        /// Makes the roots, the GameManager object and WorldManager, then player, HUD and first
        /// mission, then each job's part, and passes WithBlanks on last. Later parts read statics
        /// set earlier: BuildWater reads PS.vtdc.joystick from BuildPlayer, and BuildWeapons reads
        /// UI.fps_beta and UI.WorldMapSlider from BuildHud.
        /// </summary>
        public static void Build()
        {
            // Emptied first so a second Build does not carry components from the previous one.
            WithBlanks.Clear();
            World = B.Obj("World");
            Canvas = B.Obj("Canvas");
            Canvas.AddComponent<Canvas>();
            B.Obj("EventSystem").AddComponent<EventSystem>();

            var gmObj = B.Obj("GameManager");
            GM = gmObj.AddComponent<GameManager>();
            // Added here and fetched back by GetComponent below and in BuildWeather.
            gmObj.AddComponent<InGameTimeManager>();
            GM.gl = gmObj.AddComponent<GameLogic>();
            GM.fs = gmObj.AddComponent<FelonySystem>();
            // audioManager holds a single CoinSound source.
            GM.audioManager = new[] { B.Add<AudioSource>("CoinSound", gmObj) };
            GM.MainDirectionalLight = B.Add<Light>("MainDirectionalLight", World);
            GM.MainDirectionalLight.intensity = 1f;

            var time = gmObj.GetComponent<InGameTimeManager>();
            time.GM = GM;
            // The sun light, moon light and sky pivot are each stored on both InGameTimeManager
            // and GameManager, one instance per pair.
            time.SunLight = GM.Sky_SunLight = B.Add<Light>("SunLight", World);
            time.MoonLight = GM.Sky_MoonLight = B.Add<Light>("MoonLight", World);
            time.Rotation = GM.Sky_Pivot = B.Obj("SkyPivot", World).transform;
            GM.viewType = GameManager.ViewType.TD;

            WM = B.Add<WorldManager>("WorldManager", World);
            // GameManager and WorldManager point at each other, and WorldManager shares GM's
            // GameLogic and FelonySystem.
            GM.wm = WM; WM.gm = GM; WM.gl = GM.gl; WM.fs = GM.fs;
            WM.BG_Music = B.Add<AudioSource>("BG_Music", WM.gameObject);

            // BuildPlayer sets PS and the cameras, BuildHud sets UI and HUD, and BuildFirstMission
            // hands UI to each briefing's AutoType, so these three keep this order.
            BuildPlayer();
            BuildHud();
            BuildFirstMission();

            BuildMissions();
            BuildBuyPoints();
            BuildShops();
            BuildCars();
            BuildWater();
            BuildWeapons();
            BuildCityLife();
            BuildEnemies();
            BuildRides();
            BuildWeather();
            BuildStore();
            BuildHelpers();

            // Runs after every part, before the core scripts join WithBlanks.
            MainMenuScene.SystemControllers();
            // The four core scripts are added after any entries the parts put in.
            WithBlanks.AddRange(new Component[] { GM, UI, GM.GetComponent<InGameTimeManager>(), WM });
            B.FinishScene(WithBlanks.ToArray());
        }

        static void BuildPlayer()
        {
            // Tagged "Player", the tag the jet-ski zone's activatorTags list holds.
            Player = B.Obj("Player", World, true, "Player");
            Player.transform.position = new Vector3(0, 0, 0);
            Player.AddComponent<CapsuleCollider>();
            // Rotation is frozen so physics cannot tip the capsule over.
            Player.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            Player.AddComponent<Animator>();
            var tdc = Player.AddComponent<vTopDownController>();
            Player.AddComponent<vThirdPersonInput>();
            // The first-person controller is added off; GM.playerFPS holds it.
            Player.AddComponent<RigidbodyFirstPersonController>().enabled = false;
            Player.AddComponent<AudioSource>();
            PS = Player.AddComponent<PlayerScript>();
            PS.gm = GM; PS.vtdc = tdc; PS._transform = Player.transform;
            // The joystick and the fastForwarder button sit on the Canvas; the button calls
            // tdc.BohotTaizBhagoo.
            tdc.joystick = B.Add<TouchController>("Joystick", Canvas);
            tdc._canvas = Canvas.GetComponent<Canvas>();
            tdc._tempbutton = B.Btn("fastForwarder", Canvas, tdc.BohotTaizBhagoo, false).gameObject;
            GM.playerObject = Player; GM.player = PS;
            // IK_Snap1 goes on the player; BuildViewControls later sets its StratureLeftPoint.
            GM._IKSnaping = Player.AddComponent<IK_Snap1>();
            WM.ps = PS;

            // Three cameras carry the MainCamera tag: this one, FpsCam and the inner car camera;
            // FpsCam and CarCam are made off, so at the start this player camera is the live one
            // under the tag.
            PlayerCam = B.Obj("PlayerCamera", World, true, "MainCamera");
            PlayerCam.AddComponent<Camera>();
            PlayerCam.AddComponent<v3rdPersonCamera>();
            PlayerCam.AddComponent<explicitchanger>();
            PlayerCam.AddComponent<BlurOptimized>().enabled = false;
            PlayerCam.AddComponent<Antialiasing>();
            PlayerCam.AddComponent<HDK_CameraShake>();
            PlayerCam.AddComponent<AudioListener>();
            B.Obj("PlayerCameraEffects", PlayerCam).AddComponent<Camera>();
            FpsCam = B.Obj("FPSCamera", Player, false, "MainCamera");   // each view's camera carries the tag, as the camera prefabs do
            FpsCam.AddComponent<Camera>();
            FpsCam.AddComponent<explicitchanger>();
            FpsCam.AddComponent<BlurOptimized>().enabled = false;
            FpsCam.AddComponent<Antialiasing>();
            // CarCam holds RCC_Camera, while its child holds the Camera, AudioListener and
            // effects.
            CarCam = B.Obj("CarCamera", World, false);
            CarCam.AddComponent<RCC_Camera>();
            var carCamInner = B.Obj("CarCameraInner", CarCam, true, "MainCamera");
            carCamInner.AddComponent<Camera>();
            carCamInner.AddComponent<explicitchanger>();
            carCamInner.AddComponent<Antialiasing>();
            carCamInner.AddComponent<AudioListener>();
            carCamInner.AddComponent<BlurOptimized>().enabled = false;
            GM.player_Cam = PlayerCam; GM.FPS_Cam = FpsCam; GM.car_Cam = CarCam;
            GM.playerFPS = Player.GetComponent<RigidbodyFirstPersonController>();

            // The minimap camera targets the player's transform and is given the top-down camera's
            // transform.
            var mini = B.Obj("MinimapCamera", World);
            mini.AddComponent<Camera>();
            var mcs = mini.AddComponent<miniCameraScript>();
            mcs.MiniMapTarget = Player.transform; mcs.TD_Cam = PlayerCam.transform;
            mini.AddComponent<GUIManager>();
            GM.minimapCam = mini;
            // Made off; BuildViewControls points it down and sizes it from the map slider.
            GM.WorldMapCam = B.Add<Camera>("WorldMapCamera", World, false);

            var spawns = B.Obj("SpawnPoints", World);
            // One spawn point each for default, hospital and police station, at (10, 0, 10), (50,
            // 0, -20) and (-40, 0, 30).
            GM.defaultSpawnPoints = new[] { B.At("DefaultSpawn", spawns, 10, 0, 10) };
            GM.hospitalSpawnPoints = new[] { B.At("HospitalSpawn", spawns, 50, 0, -20) };
            GM.policeStationSpawnPoints = new[] { B.At("PoliceStationSpawn", spawns, -40, 0, 30) };
        }

        /// <summary>
        /// HUD is the InGameUI object under Controls; the vehicle and jet-ski control sets are its
        /// siblings and start off.
        /// </summary>
        static void BuildHud()
        {
            var ui = B.Obj("UIController", Canvas);
            UI = ui.AddComponent<UIController>();
            ui.AddComponent<AudioSource>();
            UI.gm = GM; GM.uicontroller = UI;
            UI.controls = B.Obj("Controls", Canvas);
            UI.InGameUI = B.Obj("InGameUI", UI.controls);
            HUD = UI.InGameUI;
            UI.PauseButton = B.Btn("Pause", HUD, UI.PauseGame).gameObject;
            B.Btn("Map", HUD, () => UI.OpenCloseWorldMap(true));
            UI.vehicleControls = B.Obj("VehicleControls", UI.controls, false);
            UI.jetskiControls = B.Obj("JetskiControls", UI.controls, false);
            var cash = B.Txt("Cash", HUD);
            UI.cash_text_UI = cash.gameObject;
            UI.lockPick_Count_UI = B.Txt("LockPicks", HUD).gameObject;
            // Two entries: Cash shown with a "$" prefix on the Cash text, LockPicks with no prefix
            // on the LockPicks text.
            GM.playerInventory = new System.Collections.Generic.List<GameManager.PlayerInventory>
            {
                Resource(GameManager.ResourceType.Cash, cash, "$"),
                Resource(GameManager.ResourceType.LockPicks, UI.lockPick_Count_UI.GetComponent<Text>(), ""),
            };
            UI.levelTitle = B.Txt("LevelTitle", HUD);

            // The pause, level-complete and level-failed panels start off, their buttons wired
            // straight to UIController methods.
            UI.PausePanel = B.Obj("PausePanel", Canvas, false);
            B.Btn("Resume", UI.PausePanel, UI.ResumeGame);
            B.Btn("PauseMainMenu", UI.PausePanel, UI.GoToMainMenu);
            B.Btn("PauseRestart", UI.PausePanel, UI.Restart);
            UI.LevelCompletePanel = B.Obj("LevelCompletePanel", Canvas, false);
            UI.rewardText = B.Txt("RewardText", UI.LevelCompletePanel);
            B.Btn("ContinueLC", UI.LevelCompletePanel, UI.ContinueLC);
            B.Btn("LevelCompleteMainMenu", UI.LevelCompletePanel, UI.GoToMainMenu);
            UI.LevelFailedPanel = B.Obj("LevelFailedPanel", Canvas, false);
            B.Btn("ContinueLF", UI.LevelFailedPanel, UI.ContinueLF);
            B.Btn("Restart", UI.LevelFailedPanel, UI.Restart);
            B.Btn("LevelFailedMainMenu", UI.LevelFailedPanel, UI.GoToMainMenu);

            UI.FadePanel = B.Obj("FadePanel", Canvas, false);
            // Only the fade panel's tween gets a duration here, 0.3; the shutter halves and the
            // WASTED text get tweens with none set.
            B.Tween(UI.FadePanel).SetAnimatioDuration(0.3f);
            UI.ShutterParent = B.Obj("ShutterParent", Canvas);
            UI.ShutterParent.AddComponent<ShutterParent>();
            B.Tween(B.Obj("ShutterTop", UI.ShutterParent));
            B.Tween(B.Obj("ShutterBottom", UI.ShutterParent));
            UI.Tutorial_Intro_Panel = B.Obj("TutorialIntroPanel", Canvas, false);
            B.Btn("TutorialIntroOk", UI.Tutorial_Intro_Panel, () => UI.Tutorial_Intro_Panel.SetActive(false));
            UI.CutSceneUI_Holder = B.Obj("CutSceneUI", Canvas, false);
            B.Obj("CutSceneCaption", UI.CutSceneUI_Holder, false);
            UI.loading = B.Obj("Loading", Canvas);

            UI.WorldMap = B.Obj("WorldMapPanel", Canvas, false);
            B.Btn("CloseMap", UI.WorldMap, () => UI.OpenCloseWorldMap(false));
            UI.WorldMapSlider = B.Add<Slider>("WorldMapSlider", UI.WorldMap);
            // The map zoom runs from 50 to 300 and starts at 100; BuildViewControls copies this
            // start value into the world-map camera's orthographic size.
            UI.WorldMapSlider.minValue = 50; UI.WorldMapSlider.maxValue = 300; UI.WorldMapSlider.value = 100;
            // The new value is dropped; ZoomWorldMap is called with no argument on each change.
            UI.WorldMapSlider.onValueChanged.AddListener(v => UI.ZoomWorldMap());
            UI.wastedText = B.Txt("WastedText", Canvas, "WASTED", false);
            B.Tween(UI.wastedText.gameObject);
            UI.ShortOfMoneyPanel = B.Obj("ShortOfMoneyPanel", Canvas, false);
            B.Btn("ShortOfMoneyOk", UI.ShortOfMoneyPanel, () => UI.ShortOfMoneyPanel.SetActive(false));
            UI.fps_beta = B.Obj("FPSBetaPanel", Canvas, false);
            UI.CameraMove = B.Obj("CameraMove", HUD);
            UI.HintMainPanel = B.Obj("HintMainPanel", Canvas);
            UI.HintFade = B.Obj("HintFade", UI.HintMainPanel, false);
            // Each hint passes a UIController show method, which gets false from its close button
            // and true from its HUD button.
            UI.HintCar = Hint("HintCarPanel", UI.CarEnterHint);
            UI.HintWeaponWheel = Hint("HintWeaponWheelPanel", UI.MeleeWeaponHint);
            UI.HintMinimap = Hint("HintMinimapPanel", UI.MiniMapHint);
            UI.CarBloodPanel = B.Tween(B.Obj("CarBloodPanel", Canvas, false));
            // The mission's summary and objectives sit beside the controls (PauseGame and the map hide it besides them), so
            // they stay up while driving.
            UI.PointOfObjPanel = B.Obj("PointOfObjPanel", Canvas);
        }

        /// <summary>A hint screen with its close button, and the HUD button (a hint spot in the scene) that opens it.</summary>
        static GameObject Hint(string name, System.Action<bool> show)
        {
            // For "HintCarPanel" this makes the panel under HintMainPanel, CloseHintCar on it and
            // OpenHintCar on the HUD, as Replace drops "Panel" from the name.
            var panel = B.Obj(name, UI.HintMainPanel, false);
            B.Btn("Close" + name.Replace("Panel", ""), panel, () => show(false));
            B.Btn("Open" + name.Replace("Panel", ""), HUD, () => show(true));
            return panel;
        }

        /// <summary>
        /// Wraps a resource name and its text into a PlayerInventory entry; callers pass
        /// GameManager.ResourceType values as the name.
        /// </summary>
        static GameManager.PlayerInventory Resource(string name, Text ui, string prefix) => new GameManager.PlayerInventory
        {
            resourceName = name,
            UIElements = new GameManager.PlayerInventory.PI_UIElements { resourceUI = ui, resourceUITextPrefix = prefix },
        };

        /// <summary>The tutorial mission, level 1, that a first start is put into.</summary>
        static void BuildFirstMission()
        {
            // Level 1 at (20, 0, 0), the only main-story mission set here.
            Mission1 = NewMission("Mission1", 1, "Welcome to the city", new Vector3(20, 0, 0));
            Mission1.levelType = LevelManager.LevelType.MainStory;
            GM.mainStoryMissions = new[] { Mission1 };
            // Side missions get an empty array, not null.
            GM.sideMissions = new LevelManager[0];
            // allMissions is added to, not replaced, so GameManager must already hold the list.
            GM.allMissions.Add(Mission1);
            GM.NoActiveMissionPoint = B.Add<TriggerActionScript_Old>("NoActiveMissionPoint", World);
        }

        /// <summary>A mission point: its trigger, briefing panel with Next/Yes/No/OK buttons, and level set.</summary>
        public static LevelManager NewMission(string name, int levelNo, string title, Vector3 at)
        {
            // The mission point's trigger holds the LevelManager; its LevelDesignSet is a separate
            // object under World.
            var g = B.Trigger(name, World, at);
            B.Obj(name + "Marker", g);
            var lm = g.AddComponent<LevelManager>();
            lm.LevelNo = levelNo; lm.LevelTitle = title;
            // Two briefing lines: the title followed by ": briefing.", then "Get it done."
            lm.LevelDescription = new[] { title + ": briefing.", "Get it done." };
            lm.LevelDesignSet = B.Obj(name + "LevelSet", World, false);
            // The first mission's briefing is up when the city opens for the first time (LevelManager.Awake fills it).
            lm.LevelDescription_Panel = B.Obj(name + "BriefingPanel", Canvas, levelNo == 1 && PlayerPrefs.GetInt("Level1CompletedOnce", 0) == 0);
            // The briefing text's AutoType is given UI, which BuildHud must have set.
            B.Txt(name + "Briefing", lm.LevelDescription_Panel).gameObject.AddComponent<AutoType>().uic = UI;
            // The four briefing buttons get no handler here.
            lm.NextButt = B.Btn("Next", lm.LevelDescription_Panel, null, false);
            lm.YesButt = B.Btn("Yes", lm.LevelDescription_Panel, null, false);
            lm.NoButt = B.Btn("No", lm.LevelDescription_Panel, null, false);
            lm.OkButt = B.Btn("OK", lm.LevelDescription_Panel, null, false);
            return lm;
        }
    }
}
