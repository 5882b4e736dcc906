// Scene 1, J10: city life — the WorldManager's caps and sounds, pedestrian and traffic nodes with their pooled
// walkers and traffic cars (each culled by AICullOptimized), the player's sight volume, a mall door that turns
// pedestrians and traffic off while the player is inside, and the highway's looping traffic tracks.
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    public static partial class CityScene
    {
        public static GameObject PedestrianNodes, TrafficNodes;

        static partial void BuildCityLife()
        {
            WM.isPedsOn = true; WM.isVehiclesOn = true;
            WM.panicDuration = 10f;
            WM.maxPedestrians = 4; WM.mid_maxPedestrians = 2; WM.low_maxPedestrians = 1;
            WM.maxTrafficCars = 1; WM.mid_maxTrafficCars = 1; WM.low_maxTrafficCars = 1;
            WM.MaxPoliceNPCSpawn = 1;
            WM.CrowdPanic = B.Add<AudioSource>("CrowdPanic", WM.gameObject);
            WM.ShopingAmbiance = B.Add<AudioSource>("ShopingAmbiance", WM.gameObject);
            WM.VehiclesHolder = B.Obj("VehiclesHolder", World);

            // The player's sight: pedestrians walking into it are the ones a shot panics.
            var sight = B.Obj("PlayerSight", Player);
            sight.layer = 2;
            sight.AddComponent<SphereCollider>().isTrigger = true;
            sight.AddComponent<enemyInSight>()._cacheTransform = Player.transform;

            var walker = NewPedestrian("Walker", false);
            var traffic = NewTrafficCar("TrafficCar");

            PedestrianNodes = B.Obj("PedestrianNodes", World);
            // Two sidewalks, each walked to and fro by the walker its first node sends out (walkers stop for each other);
            // the far nodes only turn them.
            var a = NewNode("PedNodeA", PedestrianNodes, new Vector3(-5, 0, 40), Nodes.NodeType.Pedestrian, walker);
            var b = NewNode("PedNodeB", PedestrianNodes, new Vector3(5, 0, 40), Nodes.NodeType.Pedestrian, null);
            a.connect_Nodes.Add(b.gameObject); b.connect_Nodes.Add(a.gameObject);
            var c = NewNode("PedNodeC", PedestrianNodes, new Vector3(5, 0, 36), Nodes.NodeType.Pedestrian, walker);
            var d = NewNode("PedNodeD", PedestrianNodes, new Vector3(-5, 0, 36), Nodes.NodeType.Pedestrian, null);
            c.connect_Nodes.Add(d.gameObject); d.connect_Nodes.Add(c.gameObject);
            b.AllowSpawn = d.AllowSpawn = false;

            TrafficNodes = B.Obj("TrafficNodes", World);
            var ta = NewNode("TrafficNodeA", TrafficNodes, new Vector3(-20, 0, 30), Nodes.NodeType.Traffic, null, traffic);
            var tb = NewNode("TrafficNodeB", TrafficNodes, new Vector3(60, 0, 30), Nodes.NodeType.Traffic, null, traffic);
            ta.connect_Nodes.Add(tb.gameObject); tb.connect_Nodes.Add(ta.gameObject);

            // The mall door: inside, the street's nodes are off and the mall ambience plays.
            var mall = B.Trigger("MallDoor", World, new Vector3(-60, 0, -20));
            var door = mall.AddComponent<TriggerEnterExitEvents>();
            door.activatorTags = new List<string> { "Player" };
            door.TriggerEnter_Events = new TriggerEnterExitEvents.TriggerEvents();
            door.TriggerEnter_Events.AddPersistentListener(() => WM.MallAmbiance(true));
            door.TriggerEnter_Events.AddPersistentListener(() => PedestrianNodes.SetActive(false));
            door.TriggerEnter_Events.AddPersistentListener(() => TrafficNodes.SetActive(false));
            door.TriggerExit_Events = new TriggerEnterExitEvents.TriggerEvents();
            door.TriggerExit_Events.AddPersistentListener(() => WM.MallAmbiance(false));
            door.TriggerExit_Events.AddPersistentListener(() => PedestrianNodes.SetActive(true));
            door.TriggerExit_Events.AddPersistentListener(() => TrafficNodes.SetActive(true));

            // The highway out west: a pool of tracks that run along its z and wrap at 100, laid out when its sign comes
            // into view.
            var track = B.Obj("HighwayTrack", World, false);
            track.AddComponent<PooledTrack>().trackSpeed = 20;
            var highway = B.Add<TrafficPool>("Highway", World);
            highway.transform.position = new Vector3(-400, 0, -50);
            highway.objectsToPool = new[] { track };
            highway.amountToPool = 8;
            highway.poolStartPos = B.Obj("HighwayStart", highway.gameObject);
            var sign = B.Obj("HighwaySign", World);
            sign.transform.position = new Vector3(-30, 0, -30);
            sign.AddComponent<Renderer>();
            var seen = sign.AddComponent<OnBecameVisibleEvents>();
            seen._OnBecameVisible = new OnBecameVisibleEvents.CustomEvent();
            seen._OnBecameVisible.AddPersistentListener(highway.InitialTracks);
        }

        /// <summary>A node that spawns from its own pool (one slot) when the player comes within 80 units.</summary>
        public static Nodes NewNode(string name, GameObject parent, Vector3 at, Nodes.NodeType type, EnemyAI_Alternate npc, CarScript car = null)
        {
            var g = B.Trigger(name, parent, at);
            var n = g.AddComponent<Nodes>();
            n.nodeType = type;
            n._cacheTransform = g.transform;
            n.distanceTarget = Player.transform;
            n.maxdistance = 80;
            n.gl = GM.gl; n.wm = WM;
            n.NPCToPool = npc ? new[] { npc } : new EnemyAI_Alternate[0];
            n.pooledObjects = new EnemyAI_Alternate[npc ? 1 : 0];
            n.noOfSpawns = n.pooledObjects.Length;
            n.VehiclesToPool = car ? new[] { car } : new CarScript[0];
            n.pooled_Vehicles = new CarScript[car ? 1 : 0];
            n.noOfVehicles = n.pooled_Vehicles.Length;
            n.VehicleContainer = WM.VehiclesHolder;
            return n;
        }

        /// <summary>A pedestrian prefab (kept inactive): the walker script, its disabled AI, a culled mesh and the
        /// detector that stops it for cars.</summary>
        public static EnemyAI_Alternate NewPedestrian(string name, bool prostitute)
        {
            var g = B.Obj(name, World, false, "Pedestrian");
            var capsule = g.AddComponent<CapsuleCollider>();
            var rb = g.AddComponent<Rigidbody>();
            rb.constraints = RigidbodyConstraints.FreezeRotation;
            var anim = g.AddComponent<Animator>();
            var voice = g.AddComponent<AudioSource>();
            var op = g.AddComponent<OptimizedPedestrians>();
            var eai = g.AddComponent<EnemyAI_Alternate>();
            eai.enabled = false;
            eai.gameManager = GM;
            eai.isProstitute = prostitute;
            eai.NPCType = EnemyAI_Alternate.NpcType.Friendly;
            eai.Optimized_AI = EnemyAI_Alternate.OPTIMIZED_AI.YES;
            eai.animator = anim; eai._transform = g.transform; eai.cacheRigibody = rb; eai.op = op; eai.audioSource = voice;
            eai.FA_Voice_PrePanic = new[] { new AudioClip { name = "Scream" } };
            eai.FA_Voice_PostPanic = new[] { new AudioClip { name = "Sob" } };
            eai.panicReact = new[] { "Terrified" };
            op._cacheTransform = g.transform; op._cacheRigidbody = rb; op.animator = anim; op.eai = eai;
            op._capsuleCollider = capsule; op.gl = GM.gl; op.wm = WM;
            op.walkSpeed = 1.5f; op.CustomWalkAnimation = "Walk"; op.CustomIdleAnimation = "Idle";
            var mesh = B.Obj(name + "Mesh", g);
            op.characterMesh = mesh.AddComponent<SkinnedMeshRenderer>();
            var cull = mesh.AddComponent<AICullOptimized>();
            cull.objectType = AICullOptimized.ObjectType.NPC; cull.op = op;
            var det = B.Obj(prostitute ? "PassengerAICarDector" : "AICarDector", g);
            det.transform.localPosition = new Vector3(0, 0.5f, 1f);
            det.AddComponent<SphereCollider>();
            var d = det.AddComponent<DetectingObstacles>();
            d._opP = op;
            eai.aicardetector = d;
            return eai;
        }

        /// <summary>A traffic car prefab (kept inactive): the AI car, its door (the player may take it over), its front
        /// detector, lights and culled body.</summary>
        static CarScript NewTrafficCar(string name)
        {
            var g = B.Obj(name, World, false);
            g.layer = 19;
            g.AddComponent<BoxCollider>();
            var rg = g.AddComponent<Rigidbody>();
            rg.isKinematic = true;
            g.AddComponent<AudioSource>();
            g.AddComponent<RCC_CarControllerV3>().enabled = false;
            var cs = g.AddComponent<CarScript>();
            cs.enabled = false;
            cs._cacheTransform = g.transform; cs.rg = rg; cs.gameManager = GM; cs.gl = GM.gl;
            cs.aiSpeed = 8f;
            cs.HornSound = B.Add<AudioSource>(name + "Horn", g);
            var doorObj = B.Obj(name + "Door", g);
            doorObj.AddComponent<BoxCollider>().isTrigger = true;
            doorObj.AddComponent<AudioSource>();
            cs.carDoor = doorObj.AddComponent<EnterCar>();
            cs.carDoor.PlayerVehicleRoot = cs;
            cs.carDoor.isAvailable = true;
            var det = B.Obj("AIDetector", g, false);
            det.transform.localPosition = new Vector3(0, 0, 4);
            var range = det.AddComponent<BoxCollider>();
            range.isTrigger = true;
            range.size = new Vector3(2, 2, 8);   // the range ahead, from the car's middle to 8 units in front
            cs.detectionRange_AI = det.AddComponent<AICarTrigger>();
            cs.detectionRange_AI.cs = cs;
            cs.AllLights = B.Obj(name + "Lights", g, false);
            cs.HeadLights = new[] { B.Obj("HeadLightL", cs.AllLights, false), B.Obj("HeadLightR", cs.AllLights, false) };
            cs.ParentWheelColliders = B.Obj(name + "Wheels", g, false);
            cs.wheelFL = B.Add<WheelCollider>("WheelFL", cs.ParentWheelColliders);
            cs.wheelFR = B.Add<WheelCollider>("WheelFR", cs.ParentWheelColliders);
            var body = B.Obj(name + "Body", g);
            body.AddComponent<Renderer>();
            var cull = body.AddComponent<AICullOptimized>();
            cull.objectType = AICullOptimized.ObjectType.Car; cull.isCar = true; cull.cs = cs;
            return cs;
        }
    }
}
