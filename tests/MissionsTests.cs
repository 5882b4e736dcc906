/*
 * Plays the city's missions end to end: the first-run intro and mission one, the paid dock job,
 * side missions with rings, kills and a lockpick purchase. It also covers refusal when cash or
 * items fall short, and respawns after a failure. Each test seeds prefs through the local Saved,
 * boots into the city and walks the mission by entering triggers and clicking panel buttons. It
 * then checks the printed objectives, the panels shown, the player position, and the Cash and
 * completion keys written to PlayerPrefs.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MissionsTests : Play
    {
        /// <summary>
        /// Hides Play.Saved within this class, so every Saved call here also marks main mission 1
        /// completed and unlocks main mission 2 and side missions 1 to 4, on top of the level 1,
        /// intro and cash keys.
        /// </summary>
        static void Saved(float cash)
        {
            PlayerPrefs.SetInt("StoryVideoDisplayed", 1);
            PlayerPrefs.SetInt("Level1CompletedOnce", 1);
            PlayerPrefs.SetInt("MainStoryMissionCompleted1", 1);
            PlayerPrefs.SetInt("MainStoryMissionUnlocked2", 1);
            for (int i = 1; i <= 4; i++) PlayerPrefs.SetInt("SideMissionUnlocked" + i, 1);
            PlayerPrefs.SetFloat("Cash", cash);
        }

        [Fact]
        public void FirstRunPlaysTheIntroSkipsItAndPackagesCompleteMissionOne()
        {
            // Leaving Level1CompletedOnce unset starts mission one's cut scene here; the other
            // tests avoid it by setting that key.
            StartCity(() => { PlayerPrefs.SetInt("StoryVideoDisplayed", 1); PlayerPrefs.SetFloat("Cash", 1000); });
            Assert.Contains("CutSceneCamText: The harbour, 6 AM.", Do("wait 4.5", "show"));
            Assert.DoesNotContain("CutScene", Do("click SkipCutScene", "wait 2", "wait 6", "show"));
            Assert.Contains("Mission1PackagesObjective: Packages: 0 / 2", Do("click Next", "click OK", "show"));
            Do("enter Package1", "enter Package2", "wait 2");
            Assert.Contains("LevelCompletePanel", Screen());
            // Cash goes from the seeded 1000 to 1500, so mission one pays 500, and completing it
            // unlocks main mission 2 and side mission 1.
            Assert.Equal(1500f, PlayerPrefs.GetFloat("Cash"));
            Assert.Equal(1, PlayerPrefs.GetInt("Level1CompletedOnce"));
            Assert.Equal(1, PlayerPrefs.GetInt("MainStoryMissionUnlocked2"));
            Assert.Equal(1, PlayerPrefs.GetInt("SideMissionUnlocked1"));
        }

        [Fact]
        public void TheFirstMissionsBriefingShowsItsLastEntry()
        {
            StartCity(() => PlayerPrefs.SetInt("StoryVideoDisplayed", 1));
            Do("wait 4.5", "click SkipCutScene", "wait 8", "click Next", "wait 3");
            // The briefing stops on its last entry: a further Next finds no active button, so
            // clicking cannot step past the end.
            Assert.Contains("Mission1Briefing: Press OK when ready.", Do("click Next", "wait 3", "show"));
            Assert.Contains("no active button Next", Do("click Next"));
        }

        [Fact]
        public void AnAnimatedIntroEndsWithTheTutorialPanel()
        {
            StartCity(() => PlayerPrefs.SetInt("StoryVideoDisplayed", 1));
            // Flagging the mission as animated and giving the first cut scene an Animation
            // component sends the intro down the animation path. After 80 seconds it is expected
            // to end on the tutorial panel with no skip button left.
            CityScene.Mission1.hasAnimationComponent = true;
            CityScene.Mission1.Intro_CutScenes[0].AddComponent<Animation>();
            var s = Do("wait 80", "show");
            Assert.Contains("TutorialIntroPanel", s);
            Assert.DoesNotContain("SkipCutScene", s);
        }

        [Fact]
        public void DockJobBriefsStartsCountsObjectivesAndCompletes()
        {
            StartCity(() => Saved(6000));
            // Saved(6000) covers the 5000 entry cost, and entering the Mission2 trigger opens the
            // briefing.
            Assert.Contains("Dock job: briefing.", Do("enter Mission2", "wait 1", "show"));
            Assert.Contains("Get it done.", Do("click Next", "wait 1", "show"));
            var s = Do("click Yes", "show");
            Assert.Contains("Mission2CratesObjective: Loading zone full: 0 / 1", s);
            Assert.Contains("SummaryPointText: Load the crates at the docks", s);
            Assert.Contains("player at (100.0, 0.0, 100.0)", s);
            // 6000 minus the 5000 cost leaves 1000, and the later completion brings it to 3000, a
            // 2000 reward. Starting the mission also moves the player to (100, 0, 100).
            Assert.Equal(1000f, PlayerPrefs.GetFloat("Cash"));
            Assert.Contains("Mission2LockPicksObjective: Lockpicks found: 2", Do("enter ToolBag", "show"));
            Assert.Contains("Lockpicks found: 2", Do("enter Car1Door", "click EnterCarDoor", "wait 2", "show")); // still shown while driving
            // the cash reward does not count toward an objective again: one completion, no exception
            Assert.DoesNotContain("Exception", Do("enter LoadingZone D_Crate1", "enter LoadingZone D_Crate2", "wait 3"));
            Assert.Contains("LevelCompletePanel", Screen());
            Assert.Equal(1, PlayerPrefs.GetInt("MainStoryMissionCompleted2"));
            Assert.Equal(3000f, PlayerPrefs.GetFloat("Cash"));
        }

        [Fact]
        public void TooLittleCashShowsTheInsufficientPanelAndDoesNotStart()
        {
            StartCity(() => Saved(100));
            var s = Do("enter Mission2", "click Next", "click Yes", "show");
            Assert.Contains("InsufficientResourcesPanel", s);
            // With 100 against the 5000 needed, the insufficient panel lists the shortfall, no
            // level becomes active and the stored Cash stays at 100.
            Assert.Contains("Cash: 5000", s);
            Assert.Equal(0, GameManager.currentActiveLevel);
            Assert.Equal(100f, PlayerPrefs.GetFloat("Cash"));
            // After OK the game is expected to be playable again: only Pause is offered, and after
            // the stick push the screen no longer reports the player at (10, 0, 10).
            s = Do("click InsufficientOk", "stick 1 0", "wait 1", "stick 0 0", "show");
            Assert.Contains("buttons: Pause", s);
            Assert.DoesNotContain("player at (10.0, 0.0, 10.0)", s);
        }

        [Fact]
        public void ARequiredItemMissingFromTheInventoryIsShort()
        {
            StartCity(() => Saved(6000));
            var crowbar = new[] { new GameManager.ResourceRequirements { resourceName = "Crowbar", requiredValue = 1 } };
            // An item the inventory lacks counts as short. The informant's point of interest lists
            // Crowbar: 1, and the same requirement on mission 2 keeps that mission from starting.
            CityScene.Informant.POIRequirements = crowbar;
            Assert.Contains("InsufficientResourcesText: You need the following items to start this mission: Crowbar: 1", Do("enter Informant", "show"));
            CityScene.Mission2.resourceRequirements = crowbar;
            Do("click InsufficientOk", "leave Informant", "enter Mission2", "click Next", "click Yes");
            Assert.Equal(0, GameManager.currentActiveLevel);
        }

        [Fact]
        public void FailedMissionRespawnsAtTheHospital()
        {
            StartCity(() => Saved(6000));
            Do("enter Mission2", "click Next", "click Yes", "enter DangerZone", "wait 1.5");
            Assert.Contains("LevelFailedPanel", Screen());
            // Continue after the failure respawns the player at the hospital point (50, 0, -20),
            // and Cash drops from the 1000 left after the entry cost to 950.
            var s = Do("click ContinueLF", "wait 2", "show");
            Assert.Contains("player at (50.0, 0.0, -20.0)", s);
            Assert.Equal(950f, PlayerPrefs.GetFloat("Cash"));
        }

        [Fact]
        public void RingsCountOnlyForThePlayerAndTheLastShowsAfterItsTime()
        {
            StartCity(() => Saved(1000));
            // Ring2 entered by a bystander is ignored, so the count reads 1 / 3 and Ring3 is not
            // yet active. After the player takes Ring2, Ring3 still needs the 5 second wait before
            // it can be entered.
            Do("enter SideMission1", "click Next", "click Yes", "enter Ring1", "enter Ring2 Bystander");
            Assert.Contains("SideMission1RingsObjective: Rings: 1 / 3", Screen());
            Assert.Contains("no active trigger Ring3", Do("enter Ring2", "enter Ring3"));
            Do("wait 5", "enter Ring3", "wait 2");
            Assert.Contains("LevelCompletePanel", Screen());
            Assert.Equal(1, PlayerPrefs.GetInt("SideMissionCompleted1"));
        }

        [Fact]
        public void DialoguePointTypesItsLinesAndRunsItsOkEvents()
        {
            StartCity(() => Saved(1000));
            // Each speaker's line is expected after a short wait. OK then runs the events that set
            // the tip and the summary text and show DocksMarker.
            Assert.Contains("ToniConvo: Toni : Who are you?", Do("enter Informant", "wait 1", "show"));
            Assert.Contains("OthersConvo: Vasco : A friend.", Do("click Next", "wait 2", "show"));
            var s = Do("click Next", "wait 2", "click OK", "show");
            Assert.Contains("InformantTip: Tip: the docks are east.", s);
            Assert.Contains("SummaryPointText: Head to the docks", s);
            Assert.True(Find("DocksMarker").activeSelf);
        }

        [Fact]
        public void KillsCountAndCompleteTheTurfWarOnceItsGarageIsSeen()
        {
            StartCity(() => Saved(1000));
            var s = Do("enter SideMission2", "click Next", "click Yes", "show");
            Assert.Contains("SummaryPointText: Rivals spotted at the garage", s);
            // Each rival is taken down by the special attack from inside its zone. The first
            // leaves the level open at 1 / 2, and the second sets the garage summary before the
            // complete panel shows 2 seconds later.
            s = Do("enter SpecialAttackZone Rival1", "click SpecialAttack", "wait 2", "show");
            Assert.Contains("SideMission2RivalsObjective: Rivals down: 1 / 2", s);
            Assert.Contains("SummaryPointText: One down, one to go", s);
            Assert.DoesNotContain("LevelCompletePanel", s);
            Assert.Contains("The garage is ours", Do("enter SpecialAttackZone Rival2", "click SpecialAttack", "show"));
            Assert.Contains("LevelCompletePanel", Do("wait 2", "show"));
            // From the seeded 1000 to 1300, so the turf war leaves the player 300 better off.
            Assert.Equal(1300f, PlayerPrefs.GetFloat("Cash"));
            Assert.Equal(1, PlayerPrefs.GetInt("SideMissionCompleted2"));
        }

        [Fact]
        public void TheBreakInFailsToThePoliceStationAndABoughtLockpickCompletesIt()
        {
            // Starting from 250, tripping the alarm and continuing respawns the player at the
            // police station (-40, 0, 30) with 150 left.
            StartCity(() => Saved(250));
            Do("enter SideMission3", "click Next", "click Yes", "enter Alarm", "wait 1.5", "click ContinueLF", "wait 2");
            Assert.Contains("player at (-40.0, 0.0, 30.0)", Screen());
            Assert.Equal(150f, PlayerPrefs.GetFloat("Cash"));
            // On the second attempt, buying the lockpick at the shop alone fills the 1 / 1
            // objective. Cash ends at 300, which is 150 above the balance left after the failure.
            var s = Do("enter SideMission3", "click Next", "click Yes", "enter LockPickShop", "click Buy", "show");
            Assert.Contains("SideMission3LockpickObjective: Lockpick bought: 1 / 1", s);
            Assert.Contains("LevelCompletePanel", Do("wait 2", "show"));
            Assert.Equal(300f, PlayerPrefs.GetFloat("Cash"));
        }
    }
}
