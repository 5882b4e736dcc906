/*
 * Checks player movement and cameras in the city: stick walking and running, facing, movement
 * locks, the first-person view and its beta prompt, strafing, the RAM-based camera profile and
 * world map panning. City sets SystemInfo.systemMemorySize before booting so that RAM-dependent
 * choices are made on the chosen value, and disposal puts 4096 back.
 */
using UnityEngine;
using Xunit;
using static Example.CityScene;

namespace Tests
{
    public class MovementTests : Play, System.IDisposable
    {
        /// <summary>
        /// Re-implementing the interface makes this the Dispose that runs for the test. It restores
        /// the RAM figure to 4096 for the next test, then calls the base Dispose, which deletes the
        /// prefs file.
        /// </summary>
        void System.IDisposable.Dispose() { SystemInfo.systemMemorySize = 4096; Dispose(); }

        /// <summary>
        /// The default 3000 is the case in which the first test expects the MidEnd third-person
        /// camera with a far clip of 55.
        /// </summary>
        void City(int ram = 3000)
        {
            SystemInfo.systemMemorySize = ram;
            StartCity(() => { PlayerPrefs.SetInt("Level1CompletedOnce", 1); PlayerPrefs.SetInt("StoryVideoDisplayed", 1); });
        }

        [Fact]
        public void StickMovesWalkRunLockAndFirstPersonRoundTrip()
        {
            City();
            var z0 = Player.transform.position.z;
            var s = Do("stick 0 1", "wait 1", "show", "stick 0 0");
            Assert.Contains("buttons: fastForwarder", s);
            Assert.DoesNotContain("Exception", s);
            var run = Player.transform.position.z - z0;
            Do("click WalkRun", "stick 0 0.9", "wait 1", "stick 0 0");
            var walk = Player.transform.position.z - z0 - run;
            // A full stick runs, while the WalkRun toggle with a 0.9 push walks. A one second push
            // must cover over 3 units running, and walking must cover between 0.5 units and half
            // the run distance.
            Assert.True(run > 3f && walk > 0.5f && walk < run / 2, run + " / " + walk);
            var at = Player.transform.position;
            // While the player is inside the health trigger, the stick is expected to leave the
            // position exactly unchanged.
            Do("enter health", "stick 1 0", "wait 1", "stick 0 0", "leave health");
            Assert.Equal(at, Player.transform.position);

            Assert.Contains("FPSBetaPanel", Do("click SwitchView", "show"));
            // Accepting the beta switches to FPSCamera, shows the crosshair and points the minimap
            // at the FPS camera's transform. Switching back restores the third-person camera and
            // hides the crosshair.
            var fps = Do("click BetaAccept", "wait 2", "show");
            Assert.Contains("cameras: FPSCamera", fps);
            Assert.True(UI.CrossHair.activeSelf);
            Assert.Same(FpsCam.transform, GM.minimapCam.GetComponent<miniCameraScript>().TD_Cam);
            Assert.Contains("PlayerCamera (MidEnd, far 55)", Do("click SwitchView", "wait 1", "show"));
            Assert.False(UI.CrossHair.activeSelf);
        }

        [Fact]
        public void WalkingIntoAShopsTriggerOpensItAsTheTypedEnterDoes()
        {
            City();
            // The stick vector has a length of about 1 (0.83² + 0.56² ≈ 1.0). Held for 6.4
            // seconds, it walks the player into a shop's trigger, which is expected to show the
            // same Buy panel as entering it by command.
            var s = Do("stick -0.83 0.56", "wait 6.4", "stick 0 0", "show");
            Assert.Contains("BuyText: Buy for 100$", s);
            Assert.Contains(" Buy,", s);
        }

        [Theory]
        [InlineData(1024, "lowEnd", 30, 80)]
        [InlineData(8192, "Default", 120, 120)]
        public void CameraProfileAndFarClipFollowDeviceRam(int ram, string state, float far, float strafeFar)
        {
            City(ram);
            // Setting the view type to FPS first makes SwitchView go to the player camera, whose
            // profile and far clip follow the RAM case. 1024 gives lowEnd at 30 and 80 when
            // strafing, and 8192 gives Default at 120 both ways.
            GM.viewType = GameManager.ViewType.FPS;
            Assert.Contains("PlayerCamera (" + state + ", far " + far + ")", Do("click SwitchView", "wait 1", "show"));
            Assert.Contains("PlayerCamera (Strafing, far " + strafeFar + ")", Do("click Strafe", "show"));
        }

        [Fact]
        public void StrafingTakesTheWeaponsLocomotionAndWorksBareHanded()
        {
            City();
            var anim = Player.GetComponent<Animator>();
            Do("click Strafe");
            Assert.True(PS.vtdc.strafing);
            Assert.Equal(0f, anim.GetFloat("MoveStrafe_ID"));
            Do("click Strafe");
            Assert.False(PS.vtdc.strafing);
            Assert.False(UI.CrossHair.activeSelf);

            // Pressing weapon slot 2's inventory button is expected to turn strafing on by itself,
            // with MoveStrafe_ID at 2 and IK enabled. The bare-handed Strafe button above left
            // MoveStrafe_ID at 0.
            PS.PlayerWeapons[2].W_MRT_InventoryButton.OnItemButtonPressedButNotPressed();
            Assert.True(PS.vtdc.strafing);
            Assert.Equal(2f, anim.GetFloat("MoveStrafe_ID"));
            Assert.True(GM._IKSnaping.useIK);
            Assert.Contains("Strafing", Do("show"));
        }

        [Fact]
        public void FacesTheWayTheStickPointsAndSwitchingViewWhileLockedIsHarmless()
        {
            City();
            Do("stick 1 0", "wait 1", "stick 0 0");
            // A dot product above 0.9 means the forward axis lies within about 26 degrees of +x.
            Assert.True(Vector3.Dot(Player.transform.forward, Vector3.right) > 0.9f);
            // With movement locked, the view switch still completes, but the stick must not move
            // the player.
            GM.LockUnlockPlayerMovement(true);
            Assert.Contains("cameras: FPSCamera", Do("click SwitchView", "click BetaAccept", "wait 2", "show"));
            var at = Player.transform.position;
            Do("stick 0 1", "wait 1", "stick 0 0");
            Assert.Equal(at, Player.transform.position);
        }

        [Fact]
        public void WorldMapPansOnlyWhileItsPadIsHeld()
        {
            City();
            Do("click Map");
            var p0 = GM.WorldMapCam.transform.position;
            // Dragging without holding the WorldCamMove pad must leave the map camera where it is.
            Do("drag 100 0", "wait 0.5");
            Assert.Equal(p0, GM.WorldMapCam.transform.position);
            Do("drag", "press WorldCamMove", "drag 100 100", "wait 0.5");
            var moved = GM.WorldMapCam.transform.position;
            // It looks down: a vertical drag pans the map along z, never in height.
            Assert.True(moved.x < p0.x - 20f && moved.z < p0.z - 20f && Mathf.Abs(moved.y - p0.y) < 0.01f, p0 + " -> " + moved);
            // Once the pad is released, further time must not move the camera.
            Do("release WorldCamMove", "wait 0.5");
            Assert.Equal(moved, GM.WorldMapCam.transform.position);
        }
    }
}
