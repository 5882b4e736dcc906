/*
 * Covers the raft and the jetski zone: boarding, steering, leaving, and which cameras are active
 * at each step. Raft looks the raft up by name on every use, so each read sees its current
 * transform. Steering is given as stick positions. The raft only moves while a rider holds the
 * stick off centre. Entering the jetski zone hands the jetski over only when the entering object
 * has a tag the zone accepts.
 */
using Example;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

namespace Tests
{
    public class WaterTests : Play
    {
        static Transform Raft => Find("Raft").transform;

        [Fact]
        public void BoardSteerAndLeaveTheRaft()
        {
            StartCity();
            Do("enter Car1Door", "click EnterCarDoor", "wait 1.5", "click ExitCarDoor", "wait 1.5", "leave Car1Door");
            // Standing in the raft seat offers the same EnterCarDoor button that cars use.
            Assert.Contains("EnterCarDoor,", Do("enter RaftSeat", "show"));
            Do("click EnterCarDoor", "wait 1.5");
            var screen = Screen();
            Assert.Contains("player inside Raft", screen);
            Assert.Contains("LeaveRaft", screen);
            // While aboard, the car camera follows through SmoothFollow and the player's
            // third-person camera is off; leaving the raft reverses all three.
            Assert.True(CityScene.CarCam.activeSelf);
            Assert.True(CityScene.CarCam.GetComponent<SmoothFollow>().enabled);
            Assert.False(CityScene.PlayerCam.GetComponent<v3rdPersonCamera>().enabled);
            Do("stick 0.5 1", "wait 2");
            // The raft starts at z = -40 with no yaw, so after 2 seconds at stick (0.5, 1) it must
            // have moved forward and turned by more than 1 degree.
            Assert.True(Raft.position.z > -39.5f);
            Assert.True(Raft.eulerAngles.y > 1f);
            Assert.Equal(1f, Find("RaftRider").GetComponent<Animator>().GetFloat("Speed"));
            Do("stick 0 0", "click LeaveRaft", "wait 1.5");
            Assert.Contains("player at", Screen());
            Assert.False(CityScene.CarCam.activeSelf);
            Assert.False(CityScene.CarCam.GetComponent<SmoothFollow>().enabled);
            Assert.True(CityScene.PlayerCam.GetComponent<v3rdPersonCamera>().enabled);
        }

        [Fact]
        public void ACarLeavingTheRaftSeatTakesTheDoorButtonAway()
        {
            StartCity();
            // A car in the seat also brings up the button, and the car leaving must take it away.
            Assert.Contains("EnterCarDoor,", Do("enter RaftSeat Car1", "show"));
            Assert.DoesNotContain("EnterCarDoor,", Do("leave RaftSeat Car1", "show"));
        }

        [Fact]
        public void TheRaftIsPushedOnlyWithARiderAndTheStickOffCentre()
        {
            StartCity();
            // With no rider, a full-forward stick leaves the raft exactly where it started.
            Do("stick 0 1", "wait 1");
            Assert.Equal(new Vector3(0, 0, -40), Raft.position);
            // With a rider but the stick centred, the rider's Speed stays 0 and the raft's body
            // has no velocity.
            Do("stick 0 0", "enter RaftSeat", "click EnterCarDoor", "wait 1.5", "stick 0 0", "wait 1");
            Assert.Equal(0f, Find("RaftRider").GetComponent<Animator>().GetFloat("Speed"));
            Assert.Equal(Vector3.zero, Raft.GetComponent<Rigidbody>().velocity);
        }

        [Fact]
        public void JetskiZoneHandsOverItsJetskiOnlyToListedTags()
        {
            StartCity();
            var dcv = CityScene.Player.GetComponent<DriveCurrentWaterVehicle>();
            // Car1 does not carry a tag the zone accepts, so _JC stays null.
            Do("enter JetskiZone Car1");
            Assert.Null(dcv._JC);
            Assert.Contains("JetskiReadyPanel", Do("enter JetskiZone", "show"));
            Assert.Equal(Find("Jetski").GetComponent<JetskiController>(), dcv._JC);
            Assert.NotNull(dcv._JM);
            // The player's entry sets _JC to the Jetski's controller and points the car camera at
            // the jetski mesh; leaving clears _JC, _JM and the camera target.
            Assert.Equal(Find("JetskiMesh").transform, CityScene.CarCam.GetComponent<SmoothFollow>().target);
            Do("leave JetskiZone");
            Assert.Null(dcv._JC);
            Assert.Null(dcv._JM);
            Assert.Null(CityScene.CarCam.GetComponent<SmoothFollow>().target);
        }
    }
}
