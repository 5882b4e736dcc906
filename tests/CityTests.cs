/*
 * Follows the city's game flow: loading, pause, level failure and completion, respawn fees, the
 * world map and saved mission state. The tests start from seeded cash, trigger LevelFailed or
 * LevelComplete_Direct on GM directly, then click through the panels. They check timeScale, the
 * player's position and the saved Cash.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CityTests : Play
    {
        [Fact]
        public void LoadGameOpensTheCityWithSavedCashAndPauseStopsTime()
        {
            Start(() => Saved(120));
            // Loading opens scene 1 with the seeded 120 cash and the player at (10, 0, 10).
            // Pausing sets timeScale to 0, and resuming sets it back to 1.
            Do("wait 1", "click LoadGame", "wait 8");
            var screen = Screen();
            Assert.Contains("scene 1 City", screen);
            Assert.Contains("Cash: $120", screen);
            Assert.Contains("TutorialIntroPanel", screen);
            Assert.Equal(new Vector3(10, 0, 10), CityScene.Player.transform.position);
            Assert.Contains("PausePanel", Do("click Pause", "show"));
            Assert.Equal(0f, Time.timeScale);
            Assert.DoesNotContain("PausePanel", Do("click Resume", "show"));
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void FirstStartPutsThePlayerInLevelOneAndPlaysTheIntroOnce()
        {
            // With no seed, the player starts in level 1, and after 85 seconds the story video is
            // saved as displayed.
            StartCity();
            Assert.Equal(1, GameManager.currentActiveLevel);
            Assert.Contains("LevelTitle: " + CityScene.Mission1.LevelTitle, Screen());
            Do("wait 85");
            Assert.Equal(1, PlayerPrefs.GetInt("StoryVideoDisplayed"));
        }

        [Fact]
        public void FailingInFreeRoamRespawnsAtTheHospitalForFiftyAndCashStopsAtZero()
        {
            StartCity(() => Saved(120));
            CityScene.GM.StartCoroutine("LevelFailed", 0);
            Assert.Contains("LevelFailedPanel", Do("wait 0.1", "show"));
            Do("click ContinueLF", "wait 1.5");
            // The hospital respawn charges 50, so 120 becomes 70, and the player stands at the
            // first hospital spawn point.
            Assert.Equal(70f, PlayerPrefs.GetFloat("Cash"));
            Assert.Equal(CityScene.GM.hospitalSpawnPoints[0].position, CityScene.Player.transform.position);

            // A police-station respawn with 70 left ends at 0, not below it.
            CityScene.GM.SpawnPlayer(GameManager.SpawnState.PoliceStation);
            Assert.Equal(0f, PlayerPrefs.GetFloat("Cash"));
        }

        [Fact]
        public void AfterAHospitalRespawnTheNextReloadSpawnsAtTheStartSpotForFree()
        {
            StartCity(() => Saved(120));
            CityScene.GM.StartCoroutine("LevelFailed", 0);
            Do("wait 0.1", "click ContinueLF", "wait 1.5");
            CityScene.GM.LevelComplete_Direct(0);
            Do("wait 1", "click ContinueLC", "wait 1.5");
            // The next reload after a completed level charges nothing, leaving cash at 70, and
            // returns the player to (10, 0, 10).
            Assert.Equal(70f, PlayerPrefs.GetFloat("Cash"));
            Assert.Equal(new Vector3(10, 0, 10), CityScene.Player.transform.position);
        }

        [Fact]
        public void WithoutACarCameraResumeClosesThePauseAndAFailIsReported()
        {
            StartCity(() => Saved(120));
            // With car_Cam cleared, Resume still closes the pause, and a fail still reports its
            // level_fail event.
            CityScene.GM.car_Cam = null;
            Assert.DoesNotContain("PausePanel", Do("click Pause", "click Resume", "show"));
            CityScene.GM.StartCoroutine("LevelFailed", 0);
            Assert.Contains("level_fail level_name=OpenWorld_Failed", Do("wait 0.1"));
        }

        [Fact]
        public void LevelCompleteShowsItsPanelAndContinueReloadsTheCityInFreeRoam()
        {
            StartCity(() => Saved(500));
            CityScene.GM.LevelComplete_Direct(0);
            Assert.Contains("LevelCompletePanel", Do("wait 1", "show"));
            Do("click ContinueLC", "wait 1.5");
            // Continue sets the active level to 0 and reloads the city. The pause menu then
            // reaches scene 0 within three seconds, and ShutterTop is gone.
            Assert.Equal(0, GameManager.currentActiveLevel);
            Assert.Contains("scene 1 City", Screen());
            Do("click Pause", "click PauseMainMenu", "wait 3");
            Assert.Contains("scene 0 MainMenu", Screen());
            Assert.Null(Find("ShutterTop"));
        }

        [Fact]
        public void TheMapZoomsByItsSliderAndTheMinimapHintShowsOnlyOnce()
        {
            StartCity(() => Saved(0));
            Do("click Map", "slide WorldMapSlider 250");
            // The slider value becomes the map camera's orthographic size, and time stays stopped
            // while the map is open.
            Assert.Equal(250f, CityScene.GM.WorldMapCam.orthographicSize);
            Assert.Equal(0f, Time.timeScale);
            Do("click CloseMap", "click OpenHintMinimap");
            Assert.Contains("HintMinimapPanel", Screen());
            // After the first close the hint no longer opens, and MapHint is saved as 1.
            Do("click CloseHintMinimap", "click OpenHintMinimap");
            Assert.DoesNotContain("HintMinimapPanel", Screen());
            Assert.Equal(1, PlayerPrefs.GetInt("MapHint"));
        }

        [Fact]
        public void ACompletedMissionPointStaysHidden()
        {
            // The saved completion flag alone hides Mission1 and marks it Completed at start.
            StartCity(() => { Saved(0); PlayerPrefs.SetInt("MainStoryMissionCompleted1", 1); });
            Assert.False(CityScene.Mission1.gameObject.activeSelf);
            Assert.Equal(LevelManager.LevelStatus.Completed, CityScene.Mission1.levelStatus);
        }
    }
}
