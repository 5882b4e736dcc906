// Scene 1, J12: passenger rides — the ride system with its pick-up and drop panels and timer, a waiting passenger
// on a static node that hands over its drop areas, the drop areas, and the car's sight volume that calls her over.
using System.Linq;
using UnityEngine;

namespace Example
{
    public static partial class CityScene
    {
        public static ProstituteSystem Rides;

        static partial void BuildRides()
        {
            Rides = B.Add<ProstituteSystem>("ProstituteSystem", World);
            Rides.gm = GM;
            GM.prostituteManager = Rides; WM.prostituteManager = Rides;
            Rides.RideHaveMoney = true;
            Rides.AmountToDropThisPasanger = 150f;
            Rides.TimeToDrop = 30;
            Rides._b_LevelFailIfOutOfTime = true;

            Rides.PimpTalkPanel = B.Obj("PimpTalkPanel", Canvas, false);
            B.Txt("PimpTalk", Rides.PimpTalkPanel, "Need a ride?");
            B.Btn("PickRider", Rides.PimpTalkPanel, Rides.PickTheRider).onClick.AddPersistentListener(() => GM.PauseGame(1));
            var decline = B.Btn("DeclineRider", Rides.PimpTalkPanel, () => Rides.PimpPanel(false));
            decline.onClick.AddPersistentListener(GM.CurrentCarDreaggFinish);
            decline.onClick.AddPersistentListener(() => GM.PauseGame(1));
            Rides.DropPanel = B.Obj("PimpDropPanel", Canvas, false);
            B.Txt("PimpDrop", Rides.DropPanel, "Drop her here?");
            B.Btn("DropPassenger", Rides.DropPanel, Rides.DropTheRider);
            Rides._Txt_TimerPassenger = B.Txt("PassengerTimer", Canvas);
            Rides.ProstCamera = B.Obj("ProstCamera", World);
            Rides.ProstCamera.AddComponent<Camera>();
            Rides.ExitCarButton = UI.ExitCarDoor_UI ?? B.Obj("ExitCarButton", UI.vehicleControls);

            // Two drop areas; the passenger's node hands them over and one is picked at random (only it shows).
            var drops = new[] { DropArea(new Vector3(60, 0, -40)), DropArea(new Vector3(-60, 0, -60)) };
            var passenger = NewPedestrian("Passenger", true);
            var node = NewNode("PassengerNode", PedestrianNodes ?? World, new Vector3(15, 0, 20), Nodes.NodeType.Pedestrian, passenger);
            node.isStaticSpawn = true;
            var mdp = node.gameObject.AddComponent<MyDropPoints>();
            mdp.arrMyDropPoints = drops; mdp.ps = Rides;

            // The car variant of the sight volume, on while the car is driven (one of its car controllers).
            foreach (var door in Host.AllObjects().Select(g => g.GetComponent<EnterCar>()).Where(d => d != null && d.PlayerVehicleRoot && d.PlayerVehicleRoot.CompareTag("PlayerCar")).ToArray())
            {
                var sight = B.Obj("CarSight", door.PlayerVehicleRoot.gameObject, false);
                sight.AddComponent<SphereCollider>().isTrigger = true;
                var eis = sight.AddComponent<enemyInSight>();
                eis.isCar = true; eis._cacheTransform = door.PlayerVehicleRoot.transform;
                door.carControllers = (door.carControllers ?? new GameObject[0]).Append(sight).ToArray();
            }
        }

        static GameObject DropArea(Vector3 at)
        {
            var g = B.Trigger("RideDrop", World, at, false);
            var dp = g.AddComponent<ProsDropPoint>();
            dp.PimpDropPanel = Rides.DropPanel; dp._gm = GM;
            return g;
        }
    }
}
