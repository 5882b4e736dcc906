// Scene 1, J7: the raft (its boarding trigger, rider, follow camera target and raft controls) and the jet-ski zone
// that hands its jet-ski to the player's DriveCurrentWaterVehicle.
using UnityEngine;
using UnityStandardAssets.Utility;

namespace Example
{
    public static partial class CityScene
    {
        static partial void BuildWater()
        {
            var follow = CarCam.AddComponent<SmoothFollow>();
            follow.enabled = false;

            // EnterRaft hands DriveMode its root object and looks for CameraFollowTransform there, so the raft is a
            // root of the scene.
            var raft = B.Obj("Raft");
            raft.transform.position = new Vector3(0, 0, -40);
            raft.AddComponent<BoxCollider>();
            var rb = raft.AddComponent<Rigidbody>();
            rb.mass = 200f; rb.drag = 1f; rb.angularDrag = 1f;
            raft.AddComponent<AudioSource>();
            B.Obj("CameraFollowTransform", raft);
            var rider = B.Obj("RaftRider", raft, false);
            rider.AddComponent<Animator>();
            var rc = raft.AddComponent<RaftController>();
            rc.leftStick = PS.vtdc.joystick;
            rc.player = rider;
            rc.splashAudio = new[] { new AudioClip { name = "Splash" } };

            var leave = B.Btn("LeaveRaft", UI.jetskiControls);
            var seat = B.Obj("RaftSeat", raft);
            seat.AddComponent<BoxCollider>().isTrigger = true;
            var er = seat.AddComponent<EnterRaft>();
            er.uicontroller = UI;
            er.gm = GM;
            er.raftControllers = new[] { UI.jetskiControls };
            // Boarded with the door button its trigger points at the raft (CarDoorButton); its follow camera is on the
            // car camera, which EnterCar leaves off.
            er.enabledObjects_Enter = new[] { rider, CarCam };
            er.disabledObjects_Enter = new[] { UI.EnterCarDoor_UI };
            er.disabledObjects_Exit = new[] { rider, CarCam };
            leave.onClick.AddPersistentListener(() => er.EnterExitRaft(false));

            var jetski = B.Obj("Jetski", World);
            jetski.transform.position = new Vector3(20, 0, -40);
            var jc = jetski.AddComponent<JetskiController>();
            jc.jetskiMesh = B.Obj("JetskiMesh", jetski);
            var zone = B.Obj("JetskiZone", jetski);
            zone.AddComponent<BoxCollider>().isTrigger = true;
            var ots = zone.AddComponent<OtherTriggerScrp>();
            ots.vehicleType = OtherTriggerScrp.VehicleType.Jetski;
            ots._f_BoatHeight = 4f; ots._f_BoatDistance = 10f;
            ots._f_JetskiHeight = 2f; ots._f_JetskiDistance = 5f;
            ots.activatorTags = new System.Collections.Generic.List<string> { "Player" };
            ots._smoothFollow = follow;
            ots._JC = jc;
            ots._JM = jetski.AddComponent<JetSkiManager>();
            ots._DCV = Player.AddComponent<DriveCurrentWaterVehicle>();
            var ready = B.Obj("JetskiReadyPanel", Canvas, false);
            B.Txt("JetskiReady", ready, "Jet-ski ready");
            ots.TriggerEnter_Events = new OtherTriggerScrp.TriggerEvents();
            ots.TriggerEnter_Events.AddPersistentListener(() => ready.SetActive(true));
            ots.TriggerExit_Events = new OtherTriggerScrp.TriggerEvents();
            ots.TriggerExit_Events.AddPersistentListener(() => ready.SetActive(false));
        }
    }
}
