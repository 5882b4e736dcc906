// Scene 1, J6: the player's cars (an open one and a locked one) with their door triggers, the enter/exit and
// lock-pick buttons, the driving controls (brake, handbrake, horn, drive input), a fuel station and a repair shop.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class CityScene
    {
        /// <summary>
        /// The buttons are made first, because NewCar needs carControls and the parking bay needs
        /// the enter button.
        /// </summary>
        static partial void BuildCars()
        {
            // The button has no listener yet. It gets one after its CarDoorButton exists, so the
            // lambda can capture that component.
            var enter = B.Btn("EnterCarDoor", HUD, null, false);
            var door = enter.gameObject.AddComponent<CarDoorButton>();
            door.gm = GM;
            // enterexit(true) gets the player in; the exit button's enterexit(false) gets them
            // out.
            enter.onClick.AddPersistentListener(() => door.enterexit(true));
            // PickLock is a child of the enter button, so it shows and hides with it.
            B.Btn("PickLock", enter.gameObject, door.PickCarLock);
            UI.EnterCarDoor_UI = enter.gameObject;

            // The exit button sits under vehicleControls, so it appears only with the driving
            // controls.
            var exit = B.Btn("ExitCarDoor", UI.vehicleControls);
            var exitDoor = exit.gameObject.AddComponent<CarDoorButton>();
            exitDoor.gm = GM;
            exit.onClick.AddPersistentListener(() => exitDoor.enterexit(false));
            UI.ExitCarDoor_UI = exit.gameObject;
            B.Btn("Brake", UI.vehicleControls, () => GM.CarBrake(true));
            B.Btn("BrakeRelease", UI.vehicleControls, () => GM.CarBrake(false));
            // The handbrake presses with 3 and releases with 0.05.
            B.Btn("HandBrake", UI.vehicleControls, () => GM.SetHandBrake(3f));
            B.Btn("HandBrakeRelease", UI.vehicleControls, () => GM.SetHandBrake(0.05f));
            B.Btn("Horn", UI.vehicleControls, GM.CarHorn);
            B.Btn("DriveInput", UI.vehicleControls, UI.ChangeDriveInput);
            // The car's HUD has its own pause and map buttons (EnterCar hides the on-foot HUD; PauseGame and ResumeGame
            // handle the car camera); like the rest of it they are hidden while a car panel (fuel, repair, ride) is up.
            B.Btn("Pause", UI.vehicleControls, UI.PauseGame);
            B.Btn("Map", UI.vehicleControls, () => UI.OpenCloseWorldMap(true));
            // One hidden steering panel is shared by both cars through their doors'
            // carControllers.
            var carControls = B.Obj("CarSteeringControls", UI.vehicleControls, false);

            var holder = B.Obj("PlayerVehicles", World);
            // Car1 is open and Car2 is locked, at x 5 and x -5.
            NewCar("Car1", holder, new Vector3(5, 0, 5), false, carControls);
            NewCar("Car2", holder, new Vector3(-5, 0, 5), true, carControls);
            // A parking bay by the player's cars: while a player's car stands in it, the door button is shown.
            B.Trigger("CarStop", World, new Vector3(15, 0, 5)).AddComponent<CarStop>().carDoorButton = enter.gameObject;

            // The bool test on a Unity object also treats a destroyed source as missing. Songs get
            // one placeholder clip only when the list is null or empty.
            if (!WM.RadioSource) WM.RadioSource = B.Add<AudioSource>("RadioSource", WM.gameObject);
            if (WM.radioSongs == null || WM.radioSongs.Length == 0) WM.radioSongs = new[] { new AudioClip { name = "RadioSong" } };

            BuildFuelStation();
            BuildRepairShop();
        }

        /// <summary>
        /// NewCar builds a tagged car root with its body, physics, horn, brake light, wheels and
        /// driver. It then adds a door trigger linked back to the car.
        /// </summary>
        static CarScript NewCar(string name, GameObject holder, Vector3 at, bool locked, GameObject carControls)
        {
            var root = B.Obj(name, holder, true, "PlayerCar");
            root.transform.position = at;
            var body = root.AddComponent<BoxCollider>();   // the body, car-sized and standing on the ground: the door sits on its side
            body.center = new Vector3(0, 0.75f, 0); body.size = new Vector3(2, 1.5f, 4.5f);
            var rg = root.AddComponent<Rigidbody>();
            // The car is kinematic with every axis frozen, so physics never moves it.
            rg.isKinematic = true;
            rg.constraints = RigidbodyConstraints.FreezeAll;
            root.AddComponent<AudioSource>();
            var rcc = root.AddComponent<RCC_CarControllerV3>();
            // The tank starts at 20 of 60, a third full.
            rcc.fuelTank = 20f;
            rcc.fuelTankCapacity = 60f;
            // The RCC controller stays off here.
            rcc.enabled = false;
            var car = root.AddComponent<CarScript>();
            car._cacheTransform = root.transform;
            car.rg = rg;
            car.gameManager = GM;
            car.gl = GM.gl;
            car.HornSound = B.Add<AudioSource>(name + "Horn", root);
            car.HornSound.clip = new AudioClip { name = "Horn", length = 1f };
            car.BrakeLights = new[] { B.Obj(name + "BrakeLight", root, false) };
            var wheels = B.Obj(name + "WheelColliders", root);
            car.ParentWheelColliders = wheels;
            car.wheelFL = B.Add<WheelCollider>(name + "WheelFL", wheels);
            car.wheelFR = B.Add<WheelCollider>(name + "WheelFR", wheels);
            var driver = B.Obj(name + "Driver", root, false);
            driver.AddComponent<Animator>();
            // The driver model is hidden and carries an Animator; the vehicle animator finds it
            // through PlayerBodyMesh.
            B.Add<VehiclePlayerAnimator>(root).PlayerBodyMesh = driver.transform;

            var d = B.Obj(name + "Door", root);
            // The body is 2 wide, so half a width, x -1, puts the door trigger on the car's left
            // face.
            d.transform.localPosition = new Vector3(-1, 0, 0);
            d.AddComponent<BoxCollider>().isTrigger = true;
            d.AddComponent<AudioSource>();
            var ec = d.AddComponent<EnterCar>();
            ec.PlayerVehicles_Holder = holder;
            ec.PlayerVehicleRoot = car;
            ec.gm = GM;
            ec.isLocked = locked;
            ec.isAvailable = true;
            ec.carControllers = new[] { carControls };
            // The car and its door point at each other: car.carDoor here, and PlayerVehicleRoot
            // above.
            car.carDoor = ec;
            return car;
        }

        static void BuildFuelStation()
        {
            var g = B.Trigger("FuelStation", World, new Vector3(30, 0, 25));   // beside the traffic lane (z 30), not on it
            B.Obj("FuelStationPumps", g);
            var fs = g.AddComponent<FuelStation>();
            fs.gm = GM;
            // The $50 RefillCost matches the offer text. The pump fills at 10 a step of its own
            // timing.
            fs.refillSpeed = 10f;
            fs.RefillCost = 50f;
            fs.CarControls = UI.vehicleControls;
            // The parent panel and its popup, fill and warning children all start hidden.
            fs.GasParentPanel = B.Obj("GasParentPanel", Canvas, false);
            fs.GasStationPopUp = B.Obj("GasStationPopUpPanel", fs.GasParentPanel, false);
            B.Txt("GasOffer", fs.GasStationPopUp, "Refill the tank for $50?");
            // The Yes, video and No buttons get no onClick here.
            fs.Yes = B.Btn("GasYes", fs.GasStationPopUp);
            fs.videoDetuct = B.Btn("GasVideo", fs.GasStationPopUp);
            fs.No = B.Btn("GasNo", fs.GasStationPopUp);
            fs.fillGasPanel = B.Obj("FillGasPanel", fs.GasParentPanel, false);
            fs.gasBar = B.Img("GasBar", fs.fillGasPanel);
            fs.warningPanel = B.Obj("GasWarningPanel", fs.GasParentPanel, false);
            B.Txt("GasWarning", fs.warningPanel, "Not enough cash");
        }

        static void BuildRepairShop()
        {
            var g = B.Trigger("RepairShop", World, new Vector3(-30, 0, 30));
            var rs = g.AddComponent<RepairShop>();
            var garage = B.Obj("GarageDoor", g);
            // Scaling to (1, 0, 1) flattens the door's height to zero. The tween starts disabled.
            rs.garageDoor = garage.AddComponent<TweenScale>();
            rs.garageDoor.to = new Vector3(1, 0, 1);
            rs.garageDoor.enabled = false;
            B.Obj("GarageBuilding", g);
            B.Obj("GarageSign", g);
            rs.gm = GM;
            // The repair amount of 80 matches the "$80" offer.
            rs.amountOfRepair = 80f;
            rs.carControl = UI.vehicleControls;
            // This is the car camera's RCC_Camera, found by GetComponent, which gives null if the
            // camera has none.
            rs.rcCam = CarCam.GetComponent<RCC_Camera>();
            rs.RepairPanel = B.Obj("RepairPanel", Canvas, false);
            rs.RewardPanel = B.Obj("RepairRewardPanel", rs.RepairPanel, false);
            B.Txt("RepairOffer", rs.RewardPanel, "Repair the car for $80?");
            // The cash, video and No buttons get no onClick here.
            rs.btnCashDetuct = B.Btn("RepairCash", rs.RewardPanel);
            rs.btnWatchVideo = B.Btn("RepairVideo", rs.RewardPanel);
            rs.No = B.Btn("RepairNo", rs.RewardPanel);
            rs.repairBarPanel = B.Obj("RepairBarPanel", rs.RepairPanel, false);
            rs.repairBar = B.Img("RepairBar", rs.repairBarPanel);
            rs.warningPopUp = B.Obj("RepairWarningPanel", rs.RepairPanel, false);
            B.Txt("RepairWarning", rs.warningPopUp, "Not enough cash");
        }
    }
}
