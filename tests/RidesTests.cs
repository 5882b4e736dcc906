/*
 * Covers passenger rides. Car1 drives up to a waiting passenger, whose pick-up panel pauses the
 * game. The ride is then taken and dropped off, run out of time, done as the side mission 4 job,
 * or declined. Cash is read from the in-game inventory rather than from PlayerPrefs, and every
 * test seeds 100 through the base Saved.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RidesTests : Play
    {
        static void Saved() => Saved(100);

        /// <summary>
        /// Single throws unless the inventory holds exactly one Cash entry.
        /// </summary>
        static float Cash() => CityScene.GM.playerInventory.Single(x => x.resourceName == GameManager.ResourceType.Cash).resourceValue;

        /// <summary>Drives Car1 up to the waiting passenger: she is called over and the pick-up panel shows.</summary>
        static string CallThePassenger() => Do("enter Car1Door", "click EnterCarDoor", "wait 2", "enter CarSight Passenger(Clone)", "show");

        [Fact]
        public void APassengerPickedUpAndDroppedInTimePaysTheRide()
        {
            // Boots at the menu and uses Load Game, which is expected to reach the city within the
            // 8 second wait.
            Start(Saved);
            Do("wait 1", "click LoadGame", "wait 8");
            var call = CallThePassenger();
            Assert.Contains("(paused)", call);
            Assert.Contains("PimpTalkPanel", call);
            // Picking the rider resumes time, starts the countdown and hides the passenger object.
            // Dropping off in time pays 150 (100 to 250) and counts one ride, after which the
            // timer is gone.
            var seated = Do("click PickRider", "enter PassengerAICarDector Car1", "wait 2", "show");
            Assert.Equal(1f, Time.timeScale);
            Assert.Contains("PassengerTimer: Time Left : 00:00:2", seated);
            Assert.False(Host.AllObjects().First(g => g.name == "Passenger(Clone)").activeSelf);
            Assert.Contains("PimpDropPanel", Do("enter RideDrop", "show"));
            Do("click DropPassenger", "wait 6");
            Assert.Equal(250f, Cash());
            Assert.Equal(1, CityScene.Rides.NoOfRides);
            Assert.DoesNotContain("PassengerTimer", Screen());
        }

        [Fact]
        public void RunningOutOfTimeFailsTheRideOnlyWhenTheRideSaysSo()
        {
            StartCity(Saved);
            CallThePassenger();
            // The ride fails after 28 seconds but within 34. The second boot starts a fresh game
            // on the same prefs file and turns the failure off, so 35 seconds pass with no failure
            // panel.
            Do("click PickRider", "enter PassengerAICarDector Car1", "wait 28");
            Assert.DoesNotContain("LevelFailedPanel", Screen());
            Do("wait 6");
            Assert.Contains("LevelFailedPanel", Screen());

            StartCity(Saved);
            CityScene.Rides.isLevelFailOnNotMeetTheTime(false);
            CallThePassenger();
            Do("click PickRider", "enter PassengerAICarDector Car1", "wait 35");
            Assert.DoesNotContain("LevelFailedPanel", Screen());
        }

        [Fact]
        public void TheRideJobsRideCompletesTheLevelOnDropInsteadOfPaying()
        {
            // Unlocking SideMission4 makes the ride part of a job: the drop completes the level,
            // Cash goes from 100 to 400 and the completion key is saved.
            StartCity(() => { Saved(); PlayerPrefs.SetInt("SideMissionUnlocked4", 1); });
            Do("enter SideMission4", "click Next", "click Yes");
            CallThePassenger();
            Do("click PickRider", "enter PassengerAICarDector Car1", "wait 2", "enter RideDrop", "click DropPassenger", "wait 3");
            Assert.Contains("LevelCompletePanel", Screen());
            Assert.Equal(400f, Cash());
            Assert.Equal(1, PlayerPrefs.GetInt("SideMissionCompleted4"));
        }

        [Fact]
        public void DecliningLeavesTheCarEmptyAndTheGameRunning()
        {
            StartCity(Saved);
            CallThePassenger();
            // Declining resumes time and closes the panel without starting a timer. It leaves no
            // current passenger and keeps the passenger object active in the scene.
            var screen = Do("click DeclineRider", "wait 2", "show");
            Assert.Equal(1f, Time.timeScale);
            Assert.DoesNotContain("PimpTalkPanel", screen);
            Assert.DoesNotContain("PassengerTimer", screen);
            Assert.Null(CityScene.Rides.currentProstituteNPC);
            Assert.Contains("drag 0.05", screen);
            Assert.True(Host.AllObjects().First(g => g.name == "Passenger(Clone)").activeInHierarchy);
        }
    }
}
