/*
 * Covers entering and driving cars and the car service points. Most tests seat the player in Car1
 * through DriveCar1, then assert on Do's returned screen text, on PlayerPrefs cash and on
 * component fields. Prices are read from cash differences: 200 falls to 150 for fuel and to 120
 * for a repair. While a service prompt is open, the car's drag reads as a raised value, and
 * declining the prompt restores 0.05.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CarsTests : Play
    {
        static GameObject Car1 => Find("Car1");

        /// <summary>
        /// Seeds cash and seats the player in Car1, allowing 1.5 seconds for the entry to finish.
        /// </summary>
        void DriveCar1(float cash)
        {
            StartCity(() => Saved(cash));
            Do("enter Car1Door", "click EnterCarDoor", "wait 1.5");
        }

        [Fact]
        public void EnterDriveBrakeHornAndExitACar()
        {
            StartCity(() => Saved(200));
            Assert.False(CityScene.CarCam.activeSelf);
            Assert.Contains("EnterCarDoor,", Do("enter Car1Door", "show"));
            Do("click EnterCarDoor", "wait 1.5");
            var screen = Screen();
            // Once inside, the player is parented to Car1 at (5, 0, 5), the car camera replaces
            // the player camera, and currentCar's parent is Car1.
            Assert.Contains("player inside Car1 at (5.0, 0.0, 5.0)", screen);
            Assert.Contains("ExitCarDoor", screen);
            Assert.False(CityScene.PlayerCam.activeSelf);
            Assert.True(CityScene.CarCam.activeSelf);
            Assert.Equal("Car1", CityScene.GM.currentCar.transform.parent.name);
            Do("stick 0 1", "wait 1");
            Assert.True(Car1.transform.position.z > 6f);
            Assert.Contains("drag 0.5", Do("click Brake", "show"));
            Assert.Contains("drag 3", Do("click HandBrake", "show"));
            Do("click Horn");
            Assert.True(Find("Car1Horn").GetComponent<AudioSource>().isPlaying);
            Assert.Contains("PausePanel", Do("click Pause", "show"));
            Do("click Resume");
            int exits = 0;
            // The listener is added before the exit, so the counter shows that ExitCar_Events
            // fires exactly once for this exit.
            Find("Car1Door").GetComponent<EnterCar>().ExitCar_Events.AddListener(() => exits++);
            Do("stick 0 0", "click ExitCarDoor", "wait 1.5");
            Assert.Equal(1, exits);
            Assert.Contains("player at", Screen());
            Assert.True(CityScene.PlayerCam.activeSelf);
            Assert.Null(CityScene.Player.transform.parent);
            // After the exit the car body turns kinematic. The CarStop trigger alone then brings
            // the EnterCarDoor prompt back and takes it away again.
            Assert.True(Car1.GetComponent<Rigidbody>().isKinematic);
            Do("leave Car1Door", "enter CarStop Car1");
            Assert.True(CityScene.UI.EnterCarDoor_UI.activeSelf);
            Do("leave CarStop Car1");
            Assert.False(CityScene.UI.EnterCarDoor_UI.activeSelf);
        }

        [Fact]
        public void ALockedCarNeedsOneLockpick()
        {
            StartCity(() => Saved(200));
            Assert.Contains("EnterCarDoor(x)", Do("enter Car2Door", "show"));
            Assert.Contains("not interactable", Do("click EnterCarDoor"));
            // With no lock picks, PickLock leaves the door disabled. With one pick it unlocks the
            // door and spends the pick, taking the count from 1 to 0.
            Assert.Contains("EnterCarDoor(x)", Do("click PickLock", "show"));
            var picks = CityScene.GM.playerInventory.Single(x => x.resourceName == GameManager.ResourceType.LockPicks);
            picks.resourceValue = 1;
            Assert.Contains("EnterCarDoor,", Do("click PickLock", "show"));
            Assert.Equal(0f, picks.resourceValue);
            Assert.False(Find("Car2Door").GetComponent<EnterCar>().isLocked);
            picks.resourceValue = 1;
            // PickLock used at the raft seat throws nothing and spends no pick.
            Assert.DoesNotContain("Exception", Do("leave Car2Door", "enter RaftSeat", "click PickLock"));
            Assert.Equal(1f, picks.resourceValue);
        }

        [Fact]
        public void ATrafficCarIsTakenOverFromItsAI()
        {
            StartCity(() => Saved(200));
            var car = Host.AllObjects().First(g => g.name == "TrafficCar(Clone)" && g.activeSelf).GetComponent<CarScript>();
            Assert.Contains("player inside TrafficCar(Clone)", Do("enter TrafficCarDoor", "click EnterCarDoor", "wait 1.5", "show"));
            // Taking over a traffic car clears both isAI and its waypoint.
            Assert.False(car.isAI);
            Assert.Null(car.waypoint);
        }

        [Fact]
        public void FuelStationRefillsForCashRefusesShortCashAndCanBeDeclined()
        {
            DriveCar1(200);
            Assert.Contains("GasStationPopUpPanel", Do("enter FuelStation", "show"));
            // While the fuel prompt is open, the drag reads 5.
            Assert.Contains("drag 5", Screen());
            Assert.Contains("FillGasPanel", Do("click GasYes", "wait 1", "show"));
            // Paying takes 50 of the 200, and the tank holds 60 once the fill panel has closed.
            Assert.Equal(150f, PlayerPrefs.GetFloat("Cash"));
            Assert.DoesNotContain("GasParentPanel", Do("wait 4", "show"));
            Assert.Equal(60f, Car1.GetComponent<RCC_CarControllerV3>().fuelTank);
            Assert.Contains("ExitCarDoor", Screen());

            Do("leave FuelStation", "enter FuelStation", "click GasNo");
            Assert.DoesNotContain("GasStationPopUpPanel", Screen());
            Assert.Contains("drag 0.05", Screen());
            Do("leave FuelStation", "enter FuelStation", "click GasVideo", "wait 1");
            // The video route leaves exactly one RCC_FuelStation on the station and brings the
            // driving controls back.
            Assert.Single(Find("FuelStation").GetComponents<RCC_FuelStation>());
            Assert.DoesNotContain("GasParentPanel", Screen());
            Assert.Contains("ExitCarDoor", Screen());

            DriveCar1(10);
            Do("enter FuelStation", "click GasYes");
            // With 10 cash the warning panel shows and the prompt closes by 3.1 seconds. Cash is
            // untouched, and the tank stays at 20 rather than the 60 a paid fill reached.
            Assert.Contains("GasWarningPanel", Screen());
            Assert.DoesNotContain("GasStationPopUpPanel", Do("wait 3.1", "show"));
            Assert.Equal(10f, PlayerPrefs.GetFloat("Cash"));
            Assert.Equal(20f, Car1.GetComponent<RCC_CarControllerV3>().fuelTank);
        }

        [Fact]
        public void RepairShopRepairsForCashOrVideoAndCanBeDeclined()
        {
            DriveCar1(200);
            var car = Car1.GetComponent<CarScript>();
            // A 60 hit sets up the repair. While the repair panel is open, the drag reads 60.
            car.CarDamageHit(60);
            Assert.Contains("RepairRewardPanel", Do("enter RepairShop", "show"));
            Assert.Contains("drag 60", Screen());
            Do("click RepairVideo");
            // The video repair restores health to 100 and leaves the 200 cash alone.
            Assert.Equal(100, car.health);
            Assert.Equal(200f, PlayerPrefs.GetFloat("Cash"));
            Assert.DoesNotContain("RepairPanel", Do("wait 21", "show"));
            Assert.Contains("ExitCarDoor", Screen());

            car.CarDamageHit(60);
            Do("leave RepairShop", "enter RepairShop", "click RepairCash");
            Assert.Equal(100, car.health);
            // The cash repair costs 80, taking 200 to 120.
            Assert.Equal(120f, PlayerPrefs.GetFloat("Cash"));

            Do("leave RepairShop", "enter RepairShop", "click RepairNo");
            // Declining closes the panel and restores the 0.05 drag.
            Assert.DoesNotContain("RepairRewardPanel", Screen());
            Assert.Contains("drag 0.05", Screen());
        }
    }
}
