// Scene 1's missions: the first-run main mission (intro cut-scene, packages), a second main mission (needs cash,
// crates in a zone, a bag of lockpicks, a danger zone that fails it), a side ring race, side missions completed by
// kills, by a bought lockpick (its alarm fails to the police station) and by a ride, and a dialogue point.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    public static partial class CityScene
    {
        /// <summary>
        /// BuildMissions assigns these fields; they stay null until it has run.
        /// </summary>
        public static LevelManager Mission2, SideMission1, SideMission2, SideMission3, SideMission4;
        public static TriggerActionScript_Old Informant;

        /// <summary>
        /// Sets up the shared mission UI, then configures the missions in order and links the
        /// unlock lists. It then wires every briefing and builds the informant. Objective must run
        /// before any later assignment of OnLevelStart, because the first call for a mission
        /// replaces that event.
        /// </summary>
        static partial void BuildMissions()
        {
            GM.Story_RadarPoint = B.Add<Radar>("StoryRadarPoint", World);
            // This panel starts hidden. The OK button below closes it.
            UI.insufficientResourcesPanel = B.Obj("InsufficientResourcesPanel", Canvas, false);
            UI.insufficientResourcesPanelText = B.Txt("InsufficientResourcesText", UI.insufficientResourcesPanel);
            // OK closes the panel and, like a briefing's No, gives back the HUD and movement the mission point took.
            var insufficientOk = B.Btn("InsufficientOk", UI.insufficientResourcesPanel, () => UI.insufficientResourcesPanel.SetActive(false));
            // These listeners run after the one that hides the panel.
            insufficientOk.onClick.AddPersistentListener(() => HUD.SetActive(true));
            insufficientOk.onClick.AddPersistentListener(() => GM.LockUnlockPlayerMovement(false));
            UI.SummaryPointUI = B.Obj("SummaryPoint", UI.PointOfObjPanel, false);
            UI.SummaryPointText = B.Txt("SummaryPointText", UI.SummaryPointUI);

            // Mission 1: the first-run main mission, started directly; two packages complete it.
            var m1 = Mission1;
            m1.LevelDescription = new[] { "Welcome to the city: briefing.", "Pick up the two packages by the harbour.", "Press OK when ready." };
            // The briefing shows only when the PlayerPrefs key Level1CompletedOnce is 0, or
            // missing, since 0 is the default. Any other stored value hides it.
            m1.LevelDescription_Panel.SetActive(PlayerPrefs.GetInt("Level1CompletedOnce", 0) == 0);
            m1.NextButt.gameObject.SetActive(true);
            m1.OkButt.gameObject.SetActive(true);
            // Completing mission 1 pays 500 cash.
            m1.levelCompleteRewards = new[] { Reward(GameManager.ResourceType.Cash, 500) };
            m1.levelCompletePlayerSpawnState = GameManager.SpawnState.LastPosition;
            m1.levelFailPlayerSpawnState = GameManager.SpawnState.Default;
            m1.useObjectivesForLevelComplete = true;
            // The single objective needs 2 and completes the level, matching the two pickups
            // below.
            m1.levelObjectives = new List<LevelManager.LevelObjectives> { Objective(m1, "Packages", "Packages: ", 2, true) };
            // With i = 1 and 2, the x values are 20 + 5 = 25 and 20 + 10 = 30, both at y 0, z 5.
            for (int i = 1; i <= 2; i++) Pickup("Package" + i, m1.LevelDesignSet, 20 + 5 * i, 0, 5, "Packages");
            m1.levelCompleteEvent = new CustomEvent();
            // On completion, GM.FirstLevelCompleted is called.
            m1.levelCompleteEvent.AddPersistentListener(GM.FirstLevelCompleted);
            IntroCutScene(m1);

            // Mission 2: main story, needs 5000 cash (spent); crates in the loading zone and a bag of lockpicks complete it
            // (a resource its cash reward does not pay, so the reward cannot count again).
            var m2 = Mission2 = NewMission("Mission2", 2, "Dock job", new Vector3(60, 0, 0));
            m2.levelType = LevelManager.LevelType.MainStory;
            m2.gameObject.SetActive(false);
            // Mission 2 requires 5000 cash; consumable is true.
            m2.resourceRequirements = new[] { new GameManager.ResourceRequirements { resourceName = GameManager.ResourceType.Cash, requiredValue = 5000, consumable = true } };
            // A Custom start spawns the player at Mission2Start, at (100, 0, 100).
            m2.levelStartPlayerSpawnState = GameManager.SpawnState.Custom;
            m2.customSpawnPoint = B.At("Mission2Start", World, 100, 0, 100);
            m2.levelCompletePlayerSpawnState = GameManager.SpawnState.LastPosition;
            // Failing mission 2 respawns the player at the hospital.
            m2.levelFailPlayerSpawnState = GameManager.SpawnState.Hospital;
            m2.levelCompleteRewards = new[] { Reward(GameManager.ResourceType.Cash, 2000) };
            m2.UpdateSummaryPoint = true; m2.SummaryPoint = "Load the crates at the docks";
            m2.useObjectivesForLevelComplete = true;
            // Both objectives complete the level. Crates needs 1 increment and LockPicks needs 2,
            // which matches the 2 lockpicks the bag adds.
            m2.levelObjectives = new List<LevelManager.LevelObjectives>
            {
                Objective(m2, "Crates", "Loading zone full: ", 1, true),
                Objective(m2, GameManager.ResourceType.LockPicks, "Lockpicks found: ", 2, true),
            };
            // The zone needs 2 crates. Its enter event adds 1 to Crates, so a single firing
            // fulfils that objective.
            var zone = B.Add<DynamicObjectsZone>("LoadingZone", m2.LevelDesignSet);
            zone.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            zone.Requiredcrates = 2;
            zone.TriggerEnterEvents = new DynamicObjectsZone.TriggerEvents();
            zone.TriggerExitEvents = new DynamicObjectsZone.TriggerEvents();
            zone.TriggerEnterEvents.AddPersistentListener(() => GM.IncrementObjective("Crates", 1));
            // Two crates with colliders and rigidbodies are placed at x 103 and 106, z 105, close
            // to the mission start point.
            for (int i = 1; i <= 2; i++) { var c = B.Obj("D_Crate" + i, m2.LevelDesignSet); c.transform.position = new Vector3(100 + 3 * i, 0, 105); c.AddComponent<BoxCollider>(); c.AddComponent<Rigidbody>(); }
            // The bag adds 2 lockpicks and then deactivates itself, so it can be collected only
            // once.
            var bag = Trigger<TriggerActionEvents>("ToolBag", m2.LevelDesignSet);
            bag.TriggerEnter_Events = new TriggerActionEvents.TriggerEvents();
            bag.TriggerEnter_Events.AddPersistentListener(() => GM.AddResource(GameManager.ResourceType.LockPicks, 2));
            bag.TriggerEnter_Events.AddPersistentListener(() => bag.gameObject.SetActive(false));
            // Entering the danger zone calls LevelFailed_Direct(1).
            var danger = Trigger<TriggerEnterExitEvents>("DangerZone", m2.LevelDesignSet);
            danger.TriggerEnter_Events = new TriggerEnterExitEvents.TriggerEvents();
            danger.TriggerEnter_Events.AddPersistentListener(() => GM.LevelFailed_Direct(1));
            // On enter, the gate disables its GateBarrier object.
            var gate = Trigger<TriggerActionScript>("Gate", m2.LevelDesignSet);
            gate.gameManager = GM;
            gate.triggerEnterActionObjects = new[] { B.Obj("GateBarrier", m2.LevelDesignSet) };
            gate.trtriggerEnterActionList = new[] { TriggerActionScript.Action.Disable };
            // The seat is a trigger with Rotate_Axis set to y 90 and changeRotation on.
            var seat = B.Add<Rotate_Axis>("CousinSeat", m2.LevelDesignSet);
            seat.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            seat.y = 90; seat.changeRotation = true;
            var cousin = B.Obj("Cousin", m2.LevelDesignSet);
            cousin.transform.position = new Vector3(95, 0, 105);
            cousin.AddComponent<CapsuleCollider>(); cousin.AddComponent<Rigidbody>();

            // Side mission 1: a ring race; the third ring shows after 5 s; three rings complete it.
            var s1 = SideMission1 = NewMission("SideMission1", 1, "Ring run", new Vector3(0, 0, 60));
            // This mirrors what SideMission sets up, except that a fail respawns the player at
            // LastPosition and the reward is 200 instead of 300.
            s1.levelType = LevelManager.LevelType.SideMission;
            s1.gameObject.SetActive(false);
            s1.LevelDescription_Panel.SetActive(false);
            s1.levelCompletePlayerSpawnState = GameManager.SpawnState.LastPosition;
            s1.levelFailPlayerSpawnState = GameManager.SpawnState.LastPosition;
            s1.levelCompleteRewards = new[] { Reward(GameManager.ResourceType.Cash, 200) };
            // The Rings objective does not complete the level (false). Completion comes from the
            // RingCounter event instead.
            s1.levelObjectives = new List<LevelManager.LevelObjectives> { Objective(s1, "Rings", "Rings: ", 3, false) };
            var bystander = B.Obj("Bystander", s1.LevelDesignSet);
            bystander.AddComponent<CapsuleCollider>();
            var counter = B.Add<RingCounter>("RingCounter", s1.LevelDesignSet);
            counter.RingsToAchieve = 3;
            counter.OnRingsComplete = new RingCounter.CounterEvents();
            // Once three rings are counted, LevelComplete_Direct(1) is called.
            counter.OnRingsComplete.AddPersistentListener(() => GM.LevelComplete_Direct(1));
            var rings = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // Each ring is a fresh loop variable, so each lambda deactivates its own ring. A
                // ring adds to the counter and the objective once, then hides itself.
                var ring = Trigger<TriggerEnterExitEvents>("Ring" + (i + 1), s1.LevelDesignSet);
                ring.TriggerEnter_Events = new TriggerEnterExitEvents.TriggerEvents();
                ring.TriggerEnter_Events.AddPersistentListener(counter.AddRingCount);
                ring.TriggerEnter_Events.AddPersistentListener(() => GM.IncrementObjective("Rings", 1));
                ring.TriggerEnter_Events.AddPersistentListener(() => ring.gameObject.SetActive(false));
                rings[i] = ring.gameObject;
            }
            // The third ring starts hidden, and the timer activates it after 5.
            rings[2].SetActive(false);
            var timer = B.Add<AfterSomeTime>("RingTimer", s1.LevelDesignSet);
            timer.ActivateAfterCertainTime = new[] { rings[2] };
            timer.CertainTime = 5;

            s1.nextPOI = B.Obj("RingStartMarker", World, false);

            // Side mission 2: a turf war; GameManager counts the kills and completes it when both rivals are down.
            var s2 = SideMission2 = SideMission("SideMission2", 2, "Turf war", new Vector3(-30, 0, -40), GameManager.SpawnState.Hospital);
            // Both rivals must be killed, and levelEnemies is 2, matching the two spawned below.
            s2.allKilledComplete = true; s2.levelEnemies = 2;
            s2.levelObjectives = new List<LevelManager.LevelObjectives> { Objective(s2, "Rivals", "Rivals down: ", 2, false) };
            // For i = 1 and 2, the rivals stand at x -34 and -28, z -30.
            for (int i = 1; i <= 2; i++)
            {
                var rival = Npc("Rival" + i, new Vector3(-40 + 6 * i, 0, -30), EnemyAI_Alternate.NpcType.Enemy, EnemyAI_Alternate.ATTACK_TYPE.HandToHand);
                // The rivals are parented under the mission's design set.
                rival.transform.SetParent(s2.LevelDesignSet.transform);
                rival.ThisKilled = new EnemyAI_Alternate.TriggerEvents();
                rival.ThisKilled.AddPersistentListener(() => GM.IncrementObjective("Rivals", 1));
                // NoKilled is set to 1, with NoOfKilled and AllKilled given summary-point text for
                // the first kill and for both.
                rival.NoKilled = 1;
                rival.NoOfKilled = new EnemyAI_Alternate.TriggerEvents();
                rival.NoOfKilled.AddPersistentListener(() => GM.SummaryPointUpdate("One down, one to go"));
                rival.AllKilled = new EnemyAI_Alternate.TriggerEvents();
                rival.AllKilled.AddPersistentListener(() => GM.SummaryPointUpdate("The garage is ours"));
            }
            // The garage sign tells when the rivals' garage comes into the camera's view.
            var sign = B.Obj("GarageSign", s2.LevelDesignSet);
            sign.transform.position = new Vector3(-30, 0, -36);
            sign.AddComponent<Renderer>();
            // When the sign becomes visible, GM.SummaryPointUpdate is called with the spotted
            // text.
            var seen = sign.AddComponent<OnBecameVisibleEvents>();
            seen._OnBecameVisible = new OnBecameVisibleEvents.CustomEvent();
            seen._OnBecameVisible.AddPersistentListener(() => GM.SummaryPointUpdate("Rivals spotted at the garage"));

            // Side mission 3: a break-in; a lockpick bought at the lockpick shop completes it, its alarm fails it.
            var s3 = SideMission3 = SideMission("SideMission3", 3, "Break-in", new Vector3(-40, 0, 20), GameManager.SpawnState.PoliceStation);
            s3.useObjectivesForLevelComplete = true;
            // The single objective needs 1 and completes the level.
            s3.levelObjectives = new List<LevelManager.LevelObjectives> { Objective(s3, "Lockpick", "Lockpick bought: ", 1, true) };
            // Entering the alarm calls LevelFailed_Direct(1). A fail respawns at the police
            // station, as passed to SideMission.
            var alarm = Trigger<TriggerEnterExitEvents>("Alarm", s3.LevelDesignSet);
            alarm.TriggerEnter_Events = new TriggerEnterExitEvents.TriggerEvents();
            alarm.TriggerEnter_Events.AddPersistentListener(() => GM.LevelFailed_Direct(1));

            // Side mission 4: a ride job; its start makes the next ride complete the level on drop, unpaid, and fail if late.
            var s4 = SideMission4 = SideMission("SideMission4", 4, "Ride job", new Vector3(30, 0, 40), GameManager.SpawnState.LastPosition);
            // Replacing OnLevelStart is harmless here only because s4 has no objectives; Objective
            // would otherwise have put its panel listener on this event.
            s4.OnLevelStart = new LevelManager.TriggerEvents();
            // On start, ride money is turned off, the ride is made to complete the level, and
            // missing the time makes it fail.
            s4.OnLevelStart.AddPersistentListener(() => Rides.isRideMoney(false));
            s4.OnLevelStart.AddPersistentListener(() => Rides.isLevelCompleteRide(true));
            s4.OnLevelStart.AddPersistentListener(() => Rides.isLevelFailOnNotMeetTheTime(true));

            // Completing mission 1 unlocks mission 2 and all four side missions.
            m1.unlockMainStoryMissions = new[] { m2 };
            m1.unlockSideMissions = new[] { s1, s2, s3, s4 };
            GM.mainStoryMissions = new[] { m1, m2 };
            GM.sideMissions = new[] { s1, s2, s3, s4 };
            // Only the five missions built here are appended. The loop then wires every entry in
            // the list, including any it already held.
            GM.allMissions.AddRange(new[] { m2, s1, s2, s3, s4 });
            foreach (var m in GM.allMissions) { WireBriefing(m); WithBlanks.Add(m); }

            // The informant is built after the missions and is not part of any mission list.
            BuildInformant();
        }

        /// <summary>A side mission point, hidden until unlocked, with no briefing up and a 300 cash reward.</summary>
        static LevelManager SideMission(string name, int levelNo, string title, Vector3 at, GameManager.SpawnState fail)
        {
            // The mission is inactive and its briefing is hidden. Completing it respawns at
            // LastPosition, and a fail uses the given state.
            var m = NewMission(name, levelNo, title, at);
            m.levelType = LevelManager.LevelType.SideMission;
            m.gameObject.SetActive(false);
            m.LevelDescription_Panel.SetActive(false);
            m.levelCompletePlayerSpawnState = GameManager.SpawnState.LastPosition;
            m.levelFailPlayerSpawnState = fail;
            m.levelCompleteRewards = new[] { Reward(GameManager.ResourceType.Cash, 300) };
            return m;
        }

        /// <summary>Mission 1's intro: two shots with captions (Cutscene_Data), and a Skip button.</summary>
        static void IntroCutScene(LevelManager m)
        {
            // There are two shots of 3 each. The first has no black-screen text (null).
            m.hasIntroCutscene = true;
            m.Intro_CutScenes = new[]
            {
                Shot("IntroShot1", "The harbour, 6 AM.", null, 3),
                Shot("IntroShot2", "Toni is back in town.", "Three years later...", 3),
            };
            // Both caption texts start empty and inactive under the cut-scene holder. Only the
            // camera caption gets a tween.
            m.cutscenes_Texts_Cam = B.Txt("CutSceneCamText", UI.CutSceneUI_Holder, "", false);
            B.Tween(m.cutscenes_Texts_Cam.gameObject);
            m.cutscenes_Texts_Black = B.Txt("CutSceneBlackText", UI.CutSceneUI_Holder, "", false);
            // The Skip button calls GM.SkipCutScene.
            B.Btn("SkipCutScene", UI.CutSceneUI_Holder, GM.SkipCutScene);
        }

        static GameObject Shot(string name, string cam, string black, float duration)
        {
            // The shot object starts inactive and carries its captions, its duration and a Camera
            // child.
            var g = B.Obj(name, World, false);
            var d = g.AddComponent<Cutscene_Data>();
            d.textCam = cam; d.textBlack = black; d.duration = duration;
            B.Add<Camera>(name + "Camera", g);
            return g;
        }

        /// <summary>The briefing buttons, wired as the scene does: Next/Yes/OK go through GameManager.</summary>
        static void WireBriefing(LevelManager m)
        {
            // Next calls ConversationUpdate, and both Yes and OK call ConversationComplete. No
            // hides the briefing and restores the HUD and movement, the same steps as the
            // insufficient-resources OK.
            m.NextButt.onClick.AddPersistentListener(GM.ConversationUpdate);
            m.YesButt.onClick.AddPersistentListener(GM.ConversationComplete);
            m.OkButt.onClick.AddPersistentListener(GM.ConversationComplete);
            m.NoButt.onClick.AddPersistentListener(() => m.LevelDescription_Panel.SetActive(false));
            m.NoButt.onClick.AddPersistentListener(() => HUD.SetActive(true));
            m.NoButt.onClick.AddPersistentListener(() => GM.LockUnlockPlayerMovement(false));
        }

        /// <summary>A dialogue point in free roam: Toni and Vasco talk, OK shows a tip and the docks marker.</summary>
        static void BuildInformant()
        {
            // The panel and both speech clouds start hidden, while the two character images are
            // active.
            var panel = B.Obj("InformantPanel", Canvas, false);
            UI.ToniConvoCloud = B.Img("ToniConvoCloud", panel, false);
            UI.Toni_Convo = B.Txt("ToniConvo", UI.ToniConvoCloud.gameObject);
            // Each conversation text gets an AutoType linked to UI.
            UI.Toni_Convo.gameObject.AddComponent<AutoType>().uic = UI;
            UI.OtherConvoCloud = B.Img("OtherConvoCloud", panel, false);
            UI.Others_Convo = B.Txt("OthersConvo", UI.OtherConvoCloud.gameObject);
            UI.Others_Convo.gameObject.AddComponent<AutoType>().uic = UI;
            UI.charImage_Toni = B.Img("ToniImage", panel);
            UI.charImage_Others = B.Img("OthersImage", panel);

            // Through Trigger, the informant point reacts only to "Player", because
            // TriggerActionScript_Old has an activatorTags field.
            var p = Informant = Trigger<TriggerActionScript_Old>("Informant", World);
            p.transform.position = new Vector3(-20, 0, 0);
            p.PointUI = panel;
            // These three lines are stepped through with Next, and OK completes the conversation.
            p.PointText = new[] { "Toni : Who are you?", "Vasco : A friend. The docks pay well.", "Toni : I'm in." };
            p.DoNotCloseMiniMap = true;
            p.UpdateSummaryPoint = true; p.SummaryPoint = "Head to the docks";
            p.nextPOI = B.Obj("DocksMarker", World, false);
            B.Btn("Next", panel, p.UpdatePointText, false);
            B.Btn("OK", panel, p.ConversationCompleted_OK, false);
            // The tip stays hidden until the conversation is finished with OK.
            var tip = B.Txt("InformantTip", HUD, "Tip: the docks are east.", false);
            p.Trigger_ConversationDone_OK = new TriggerActionScript_Old.TriggerEvents();
            p.Trigger_ConversationDone_OK.AddPersistentListener(() => tip.gameObject.SetActive(true));
        }

        /// <summary>
        /// Adds a T with a trigger BoxCollider. Type.GetField without binding flags finds only a
        /// public instance or static field named activatorTags. If T has none, the tags are left as
        /// they are.
        /// </summary>
        static T Trigger<T>(string name, GameObject parent) where T : Component
        {
            var t = B.Add<T>(name, parent);
            t.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            var tags = typeof(T).GetField("activatorTags");
            if (tags != null) tags.SetValue(t, new List<string> { "Player" });
            return t;
        }

        static void Pickup(string name, GameObject parent, float x, float y, float z, string objective)
        {
            // Each pickup adds 1 to its objective and then deactivates itself, so it counts only
            // once.
            var t = Trigger<TriggerActionEvents>(name, parent);
            t.transform.position = new Vector3(x, y, z);
            t.TriggerEnter_Events = new TriggerActionEvents.TriggerEvents();
            t.TriggerEnter_Events.AddPersistentListener(() => GM.IncrementObjective(objective, 1));
            t.TriggerEnter_Events.AddPersistentListener(() => t.gameObject.SetActive(false));
        }

        /// <summary>
        /// Builds an inventory entry from a resource name and value. It is used for rewards such as
        /// Cash 500.
        /// </summary>
        static GameManager.PlayerInventory Reward(string name, float value) => new GameManager.PlayerInventory { resourceName = name, resourceValue = value };

        /// <summary>An objective with its line in the mission's objectives panel (shown when the mission starts).</summary>
        static LevelManager.LevelObjectives Objective(LevelManager m, string name, string prefix, float required, bool completes)
        {
            // Transform.Find looks for a direct child by name. The first call for a mission
            // creates the panel and replaces OnLevelStart with a listener that shows it; later
            // calls reuse that panel. For example, mission 2's two objectives share
            // Mission2ObjectivesPanel.
            var panel = UI.PointOfObjPanel.transform.Find(m.name + "ObjectivesPanel")?.gameObject;
            if (panel == null)
            {
                panel = B.Obj(m.name + "ObjectivesPanel", UI.PointOfObjPanel, false);
                m.OnLevelStart = new LevelManager.TriggerEvents();
                m.OnLevelStart.AddPersistentListener(() => panel.SetActive(true));
            }
            // The starting text is prefix + "0 / " + required, for example "Packages: 0 / 2". The
            // suffix " / 2" is kept for later updates.
            var text = B.Txt(m.name + name + "Objective", panel, prefix + "0 / " + required);
            return new LevelManager.LevelObjectives
            {
                objectiveName = name, requiredValue = required, levelCompleteIfFulfilled = completes,
                UIElements = new LevelManager.LevelObjectives.PI_UIElements { resourceUI = text.gameObject, resourceUIText = text, resourceUITextPrefix = prefix, resourceUITextSuffix = " / " + required },
                onFulfilledEvent = new CustomEvent(),
            };
        }
    }
}
