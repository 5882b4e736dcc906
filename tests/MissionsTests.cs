using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MissionsTests : Play
    {
        static void Saved(float cash)
        {
            PlayerPrefs.SetInt("StoryVideoDisplayed", 1);
            PlayerPrefs.SetInt("Level1CompletedOnce", 1);
            PlayerPrefs.SetInt("MainStoryMissionCompleted1", 1);
            PlayerPrefs.SetInt("MainStoryMissionUnlocked2", 1);
            PlayerPrefs.SetInt("SideMissionUnlocked1", 1);
            PlayerPrefs.SetFloat("Cash", cash);
        }

        [Fact]
        public void FirstRunPlaysTheIntroSkipsItAndPackagesCompleteMissionOne()
        {
            StartCity(() => { PlayerPrefs.SetInt("StoryVideoDisplayed", 1); PlayerPrefs.SetFloat("Cash", 1000); });
            Assert.Contains("CutSceneCamText: The harbour, 6 AM.", Do("wait 4.5", "show"));
            Assert.DoesNotContain("CutScene", Do("click SkipCutScene", "wait 2", "wait 6", "show"));
            Assert.Contains("Mission1PackagesObjective: Packages: 0 / 2", Do("click Next", "click OK", "show"));
            Do("enter Package1", "enter Package2", "wait 2");
            Assert.Contains("LevelCompletePanel", Screen());
            Assert.Equal(1500f, PlayerPrefs.GetFloat("Cash"));
            Assert.Equal(1, PlayerPrefs.GetInt("Level1CompletedOnce"));
            Assert.Equal(1, PlayerPrefs.GetInt("MainStoryMissionUnlocked2"));
            Assert.Equal(1, PlayerPrefs.GetInt("SideMissionUnlocked1"));
        }

        [Fact]
        public void DockJobBriefsStartsCountsObjectivesAndCompletes()
        {
            StartCity(() => Saved(6000));
            Assert.Contains("Dock job: briefing.", Do("enter Mission2", "wait 1", "show"));
            Assert.Contains("Get it done.", Do("click Next", "wait 1", "show"));
            var s = Do("click Yes", "show");
            Assert.Contains("Mission2CratesObjective: Loading zone full: 0 / 1", s);
            Assert.Contains("SummaryPointText: Load the crates at the docks", s);
            Assert.Contains("player at (100.0, 0.0, 100.0)", s);
            Assert.Equal(1000f, PlayerPrefs.GetFloat("Cash"));
            Assert.Contains("Mission2CashObjective: Cash found: 250", Do("enter CashBag", "show"));
            Do("enter LoadingZone D_Crate1", "enter LoadingZone D_Crate2", "wait 2");
            Assert.Contains("LevelCompletePanel", Screen());
            Assert.Equal(1, PlayerPrefs.GetInt("MainStoryMissionCompleted2"));
            Assert.Equal(3250f, PlayerPrefs.GetFloat("Cash"));
        }

        [Fact]
        public void TooLittleCashShowsTheInsufficientPanelAndDoesNotStart()
        {
            StartCity(() => Saved(100));
            var s = Do("enter Mission2", "click Next", "click Yes", "show");
            Assert.Contains("InsufficientResourcesPanel", s);
            Assert.Contains("Cash: 5000", s);
            Assert.Equal(0, GameManager.currentActiveLevel);
            Assert.Equal(100f, PlayerPrefs.GetFloat("Cash"));
        }

        [Fact]
        public void FailedMissionRespawnsAtTheHospital()
        {
            StartCity(() => Saved(6000));
            Do("enter Mission2", "click Next", "click Yes", "enter DangerZone", "wait 1.5");
            Assert.Contains("LevelFailedPanel", Screen());
            var s = Do("click ContinueLF", "wait 2", "show");
            Assert.Contains("player at (50.0, 0.0, -20.0)", s);
            Assert.Equal(950f, PlayerPrefs.GetFloat("Cash"));
        }

        [Fact]
        public void RingsCountOnlyForThePlayerAndTheLastShowsAfterItsTime()
        {
            StartCity(() => Saved(1000));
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
            Assert.Contains("ToniConvo: Toni : Who are you?", Do("enter Informant", "wait 1", "show"));
            Assert.Contains("OthersConvo: Vasco : A friend.", Do("click Next", "wait 2", "show"));
            var s = Do("click Next", "wait 2", "click OK", "show");
            Assert.Contains("InformantTip: Tip: the docks are east.", s);
            Assert.Contains("SummaryPointText: Head to the docks", s);
            Assert.True(Find("DocksMarker").activeSelf);
        }

        [Fact]
        public void KillsCompleteAMissionThatNeedsAllEnemiesKilled()
        {
            StartCity(() => Saved(1000));
            CityScene.SideMission1.allKilledComplete = true;
            CityScene.SideMission1.levelEnemies = 2;
            Do("enter SideMission1", "click Next", "click Yes");
            CityScene.GM.EnemyKilled();
            Assert.DoesNotContain("LevelCompletePanel", Do("wait 2", "show"));
            CityScene.GM.EnemyKilled();
            Assert.Contains("LevelCompletePanel", Do("wait 2", "show"));
        }
    }
}
