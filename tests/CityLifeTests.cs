/*
 * Checks the street's population: walkers, traffic cars, police officers, pickups and highway
 * tracks. It covers their spawn caps, their culling when out of sight and their reactions to the
 * player. Most tests start with only progress flags set, then read counts from WM or move objects
 * and wait for the timers to act. Counts settle at 3 walkers and 1 traffic car on normal memory,
 * and at 1 walker when systemMemorySize is lowered.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CityLifeTests : Play
    {
        /// <summary>
        /// Sets only the completed-level and seen-video flags; no cash is seeded.
        /// </summary>
        static void Saved()
        {
            PlayerPrefs.SetInt("Level1CompletedOnce", 1);
            PlayerPrefs.SetInt("StoryVideoDisplayed", 1);
        }

        static GameObject[] All(string name) => Host.AllObjects().Where(g => g.name == name).ToArray();
        static OptimizedPedestrians Walker() => All("Walker(Clone)").First(g => g.activeInHierarchy).GetComponent<OptimizedPedestrians>();
        static CarScript TrafficCar() => All("TrafficCar(Clone)").First(g => g.activeInHierarchy).GetComponent<CarScript>();

        [Fact]
        public void StreetFillsToTheCapsWalkersStopForCarsAndCarsBrakeForThePlayer()
        {
            // This start goes through the main menu's LoadGame, with eight seconds for the street
            // to fill.
            Start(Saved);
            Do("wait 1", "click LoadGame", "wait 8");
            var wm = Do("show WorldManager");
            Assert.Contains("currentTrafficCars=1", wm);
            Assert.Contains("currentPedestrians=3", wm);
            // Two traffic nodes, cap 1: the second node spawned nothing.
            Assert.Contains("TrafficCar(Clone) (inactive)", Do("show TrafficCar(Clone)"));

            // the walker from A walks into B, turns there and walks back toward A (x rises, then falls)
            var w = All("Walker(Clone)").Select(g => g.GetComponent<OptimizedPedestrians>()).First(p => p.gameObject.activeInHierarchy && p.transform.position.z == 40f);
            // x is sampled every 0.5 seconds for eight seconds. The steps must include both a rise
            // and a fall of more than 0.5, and every sample must stay between -5 and 5.
            var xs = Enumerable.Range(0, 16).Select(_ => { Do("wait 0.5"); return w.transform.position.x; }).ToArray();
            var steps = xs.Zip(xs.Skip(1), (a, b) => b - a).ToArray();
            Assert.Contains(steps, d => d > 0.5f);
            Assert.Contains(steps, d => d < -0.5f);
            Assert.All(xs, x => Assert.InRange(x, -5f, 5f));

            Do("enter AICarDector TrafficCar(Clone)");
            // The car trigger on the walker brings its speed to 0, and leaving the trigger
            // restores the 1.5 walking speed.
            Assert.Contains("currentSpeed=0,", Do("show Walker(Clone)"));
            Do("leave AICarDector TrafficCar(Clone)");
            Assert.Equal(1.5f, w.currentSpeed);

            var car = TrafficCar();
            Assert.Equal(8f, car.currentSpeed);
            // The car at 8 brakes to 0 within a second of the player's detector. One second after
            // the detector is left, it is back to between 3.5 and 4.5.
            Do("enter AIDetector", "wait 1");
            Assert.True(car.isBraking);
            Assert.Equal(0f, car.currentSpeed);
            Do("leave AIDetector", "wait 1");
            Assert.InRange(car.currentSpeed, 3.5f, 4.5f);
        }

        [Fact]
        public void LowRamCapsTheStreetAndANodeAtTheCapSpawnsNothing()
        {
            SystemInfo.systemMemorySize = 2048;
            // systemMemorySize is static, so finally puts it back to 4096 even if the start
            // throws. Later tests then run with the normal caps.
            try { StartCity(Saved); }
            finally { SystemInfo.systemMemorySize = 4096; }
            Assert.Equal(1, CityScene.WM.maxPedestrians);
            Assert.Equal(1, CityScene.WM.currentPedestrians);
            Assert.Single(All("Walker(Clone)"), g => g.activeInHierarchy);
            // The single walker uses the cap of 1. The passenger node still marks its spawn as
            // done while its passenger stays inactive.
            Assert.False(All("Passenger(Clone)")[0].activeInHierarchy);
            Assert.True(All("PassengerNode")[0].GetComponent<Nodes>().spawnDone);
        }

        [Fact]
        public void OutOfSightPedestriansAndCarsAreDisabledAfterTheirTimerUnlessSeenAgain()
        {
            StartCity(Saved);
            var w = Walker();
            var home = w.transform.position;
            // Moved 500 away, the walker's timer starts within a second. Brought back, the timer
            // stops within two seconds and the walker stays active. Sent away again, it is
            // disabled by 2.5 seconds and the count falls from 3 to 2.
            w.transform.position = new Vector3(0, 0, 500);
            Do("wait 1");
            Assert.True(w.activateTimer);
            w.transform.position = home;
            Do("wait 2");
            Assert.False(w.activateTimer);
            Assert.True(w.gameObject.activeInHierarchy);
            w.transform.position = new Vector3(0, 0, 500);
            Do("wait 2.5");
            Assert.False(w.gameObject.activeInHierarchy);
            Assert.Equal(2, CityScene.WM.currentPedestrians);

            var car = TrafficCar();
            car.transform.position = new Vector3(0, 0, 500);
            car.waypoint = null;
            // The car is still active after 4 seconds out of sight and gone by 5.5 seconds, taking
            // the traffic count to 0.
            Do("wait 4");
            Assert.True(car.gameObject.activeInHierarchy);
            Do("wait 1.5");
            Assert.False(car.gameObject.activeInHierarchy);
            Assert.Equal(0, CityScene.WM.currentTrafficCars);

            // Away from the street and back: its nodes, 80 units ahead, send walkers out again.
            CityScene.Player.transform.position = new Vector3(10, 0, -120);
            Do("wait 3");
            CityScene.Player.transform.position = new Vector3(10, 0, -38);
            Do("wait 1");
            Assert.Equal(2, All("Walker(Clone)").Count(g => g.activeInHierarchy));
            Assert.Single(All("TrafficCar(Clone)"), g => g.activeInHierarchy);   // the node whose car was switched off sends one again
        }

        [Fact]
        public void AnOfficerSwitchedOffByHisControllerFreesHisPoliceSlot()
        {
            StartCity(Saved);
            CityScene.Player.transform.position = new Vector3(10, 0, -10);
            Do("wait 0.5");
            Assert.Equal(1, CityScene.WM.currentPoliceNPC);
            // Calling DisablePedestrian through op frees the slot at once, from 1 to 0.
            Find("PoliceNode").GetComponent<Nodes>().pooledObjects.First(o => o.gameObject.activeSelf).op.DisablePedestrian();
            Assert.Equal(0, CityScene.WM.currentPoliceNPC);
        }

        [Fact]
        public void AParentlessPickupSpinsOnlyWhileInSight()
        {
            StartCity(Saved);
            var pickup = new GameObject("Pickup");
            var spin = pickup.AddComponent<TweenRotation>();
            spin.enabled = false;
            // The pickup has no parent, so its own TweenRotation is switched: on beside the
            // player, off 500 units away.
            pickup.AddComponent<AICullOptimized>().objectType = AICullOptimized.ObjectType.Consumeable;
            pickup.AddComponent<Renderer>();
            pickup.transform.position = CityScene.Player.transform.position;
            Do("wait 0.1");
            Assert.True(spin.enabled);
            pickup.transform.position = new Vector3(0, 0, 500);
            Do("wait 0.1");
            Assert.False(spin.enabled);
        }

        [Fact]
        public void AShotPanicsNearbyWalkersWhoFleeAndThePanicEndsAfterItsDuration()
        {
            StartCity(Saved);
            var w = Walker();
            w.transform.position = CityScene.Player.transform.position + new Vector3(3, 0, 0);
            Do("enter PlayerSight Walker(Clone)");
            // The pistol is selected through its inventory button before Fire.
            CityScene.PS.PlayerWeapons[2].W_MRT_InventoryButton.OnItemButtonPressedButNotPressed();
            Do("click Fire");
            Assert.Equal(WorldManager.PedsStatus.Panic, CityScene.WM.pedsStatus);
            Do("wait 0.5");
            Assert.Equal(0f, w.currentSpeed);
            Assert.DoesNotContain("Exception", Do("wait 4"));
            // Half a second after the shot the walker stands still. By 4.5 seconds it moves at
            // 3.5, and the panic ends 6 seconds later.
            Assert.Equal(3.5f, w.currentSpeed);
            Do("wait 6");
            Assert.Equal(WorldManager.PedsStatus.Normal, CityScene.WM.pedsStatus);
        }

        [Fact]
        public void HighwayTracksRunAlongItAndWrapAt100()
        {
            StartCity(Saved);
            var tracks = All("HighwayTrack(Clone)").Where(g => g.activeSelf).Select(g => g.transform).ToArray();
            Assert.Equal(6, tracks.Length);
            var z = tracks[0].localPosition.z;
            Do("wait 1");
            Assert.Equal(z + 20f, tracks[0].localPosition.z, 1);
            // Tracks move 20 units a second. The computed wait adds 81 - z to the z + 20 reached
            // after one second. For z = 10 that is 30, then 3.55 seconds more, which reaches 101
            // and must wrap to between 0 and 2. The invariant culture keeps the decimal point.
            Do("wait " + ((80f - z) / 20f + 0.05f).ToString(System.Globalization.CultureInfo.InvariantCulture));
            Assert.InRange(tracks[0].localPosition.z, 0f, 2f);
        }

        [Fact]
        public void InsideTheMallDoorTheStreetSpawnsNothingAndFillsOnLeaving()
        {
            Start(Saved);
            // LoadScene(1) opens the city directly. The mall door holds both counts at 0, and
            // leaving it fills them to 3 walkers and 1 car.
            Host.LoadScene(1);
            Do("enter MallDoor", "wait 1");
            Assert.Equal(0, CityScene.WM.currentPedestrians);
            Assert.Equal(0, CityScene.WM.currentTrafficCars);
            Do("leave MallDoor", "wait 1");
            Assert.Equal(3, CityScene.WM.currentPedestrians);
            Assert.Equal(1, CityScene.WM.currentTrafficCars);
        }
    }
}
