// Scene 1, enemies and police: thugs that fight with fists, a bat and a pistol, a thug on patrol, a policeman on his
// beat, a police node with pooled officers, a passer-by, the bribe point, and the player's death event.
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Characters.ThirdPerson;

namespace Example
{
    public static partial class CityScene
    {
        /// <summary>
        /// These are public static fields that BuildEnemies fills in. They stay null until it has
        /// run.
        /// </summary>
        public static EnemyAI_Alternate Thug1, Thug2, Gunman, Cop, Walker, Patroller;

        /// <summary>
        /// Every NPC here is made by Npc first and then given its own settings. Npc is what sets
        /// rightforearm, animator, rangedWeapons and op, so each block's lines must come after its
        /// Npc call. The police prefab is built last and passed to NewNode as the node's officer.
        /// </summary>
        static partial void BuildEnemies()
        {
            // The controller's death event starts the wasted screen.
            PS.vtdc.onDead.AddPersistentListener(() => GM.StartCoroutine("Wasted"));

            // Thug1 keeps the hand-to-hand setup from Npc. Only its right forearm's name changes,
            // from the default name + "RightForearm" to a name of its own.
            Thug1 = Npc("Thug1", new Vector3(19, 0, 10), EnemyAI_Alternate.NpcType.Enemy, EnemyAI_Alternate.ATTACK_TYPE.HandToHand);
            Thug1.rightforearm.name = "Thug1Fist";

            Thug2 = Npc("Thug2", new Vector3(10, 0, 19), EnemyAI_Alternate.NpcType.Enemy, EnemyAI_Alternate.ATTACK_TYPE.MeleeWeapon);
            Thug2.rightforearm.name = "Thug2Bat";
            // This is the HitCheck that Npc put on the right forearm. Setting it to MeleeWeapon
            // with damage 25, a 1 s re-hit time and a 1.5 unit range turns the fist into the bat.
            var bat = Thug2.rightforearm.GetComponent<HitCheck>();
            bat.Attack_Type = HitCheck.AttackType.MeleeWeapon;
            bat.hasWeapon = true; bat.damage = 25; bat.Weapon_ReHit_Time = 1f; bat.Weapon_Attack_Range = 1.5f;
            bat.MeleeWeapon_Animation = new[] { "Swing" };
            // These Swing events at 0.3 and 0.6 open and close the same hitting window that Npc
            // gives PunchA and PunchB. Without them the bat's hit flag would never be set during a
            // swing.
            Thug2.animator.AddClipEvents("Swing", (0.3f, "SetMeleeHittingTrue"), (0.6f, "SetMeleeHittingFalse"));

            Gunman = Npc("Gunman", new Vector3(10, 0, -10), EnemyAI_Alternate.NpcType.Enemy, EnemyAI_Alternate.ATTACK_TYPE.RangedWeapon);
            // The pistol object is a child of the right forearm. It fires bursts of 2 shots with a
            // fire rate of 0.3, out to 6 units, for 10 damage a hit. remainingBurst starts equal
            // to attack_Per_Busts, so the first burst is a full one.
            var pistol = B.Obj("GunmanPistol", Gunman.rightforearm).AddComponent<WeaponScript>();
            pistol.hasWeapon = true; pistol.damage = 10; pistol.Weapon_Attack_Range = 6f;
            pistol.attack_Per_Busts = 2; pistol.remainingBurst = 2; pistol.fireRate = 0.3f;
            var rw = Gunman.rangedWeapons;
            // These coordinates equal the Gunman's position (10, 0, -10) plus the offset (0, 0.5,
            // 0.8) that the officer's muzzle uses from the origin.
            rw.RayCast_Pos = B.At("GunmanMuzzle", Gunman.gameObject, 10, 0.5f, -9.2f).gameObject;
            // The mask value 1 sets only bit 0, which is Unity's Default layer. Layer 2 (Ignore
            // Raycast), where Npc puts the vision sphere and the forearms, is outside this mask.
            rw.hitLayers = 1;
            rw.enemyTags = new System.Collections.Generic.List<string> { "Player", "PlayerCar" };
            // The Fire clip calls FireAnimCall at 0.1, early in the clip.
            Gunman.animator.AddClipEvents("Fire", (0.1f, "FireAnimCall"));

            // The pool's police prefab keeps Unity's clone name, which the NPCs look the police up by.
            Cop = Npc("Police_fs(Clone)", new Vector3(-20, 0, -20), EnemyAI_Alternate.NpcType.Police, EnemyAI_Alternate.ATTACK_TYPE.HandToHand);
            // Like the thugs, the Cop's fist gets a name of its own. FelonyBribePaid, bound below,
            // is called on this instance.
            Cop.rightforearm.name = "CopFist";

            // Walker is Friendly, so Npc tags it "Pedestrian" and leaves op.isSM_Specific false.
            Walker = Npc("Walker", new Vector3(20, 0, 20), EnemyAI_Alternate.NpcType.Friendly, EnemyAI_Alternate.ATTACK_TYPE.HandToHand);
            // The walker's current node is a new object at (40, 0, 20), 20 units along x from
            // where the walker stands at (20, 0, 20).
            Walker.op.currentNode = B.Obj("WalkerNode", World);
            Walker.op.currentNode.transform.position = new Vector3(40, 0, 20);
            // Turning off EnemyVision deactivates the child that holds the PlayerDetected trigger
            // sphere.
            Walker.EnemyVision.SetActive(false);

            // This is a trigger at (-30, 0, 0). Its enter events fire only for objects tagged
            // "Player".
            var bribe = B.Trigger("BribePoint", World, new Vector3(-30, 0, 0));
            var te = bribe.AddComponent<TriggerEnterExitEvents>();
            te.activatorTags = new System.Collections.Generic.List<string> { "Player" };
            te.TriggerEnter_Events = new TriggerEnterExitEvents.TriggerEvents();
            // This binds directly to the Cop instance, so the Cop has to be built before this
            // line.
            te.TriggerEnter_Events.AddPersistentListener(Cop.FelonyBribePaid);

            // A thug walking his rounds; his AI wakes when he sees the player, and leaving his block ends the chase.
            Patroller = Npc("Patroller", new Vector3(-30, 0, 50), EnemyAI_Alternate.NpcType.Enemy, EnemyAI_Alternate.ATTACK_TYPE.HandToHand);
            // The patroller gets its own fist name, like the other thugs.
            Patroller.rightforearm.name = "PatrollerFist";
            // Npc leaves the NavMeshAgent and AICharacterControl disabled. Here they are switched
            // on while EnemyAI_Alternate itself is off, so RunCirclesNavMesh drives the patrol.
            Patroller.enabled = false; Patroller.nma.enabled = true; Patroller.aicc.enabled = true;
            var patrol = Patroller.gameObject.AddComponent<RunCirclesNavMesh>();
            patrol.nma = Patroller.nma; patrol.aicc = Patroller.aicc; patrol.speed = 1.5f;
            // Two waypoints are placed at z 50 and z 60. The first one sits on the patroller's
            // starting point.
            patrol.waypoint = new[] { B.At("PatrolPointA", World, -30, 0, 50).gameObject, B.At("PatrolPointB", World, -30, 0, 60).gameObject };
            // The block trigger sits at z 55, midway between the two waypoints, and reacts only to
            // the player leaving it.
            var block = B.Trigger("PatrolBlock", World, new Vector3(-30, 0, 55)).AddComponent<TriggerEnterExitEvents>();
            block.activatorTags = new System.Collections.Generic.List<string> { "Player" };
            block.TriggerExit_Events = new TriggerEnterExitEvents.TriggerEvents();
            // On exit, three listeners are registered in this order: reset detection, go to idle
            // watch, and disable EnemyAI_Alternate. Together they put the patroller back to the
            // state he started in.
            block.TriggerExit_Events.AddPersistentListener(() => Patroller.StartCoroutine("ResetDetection"));
            block.TriggerExit_Events.AddPersistentListener(Patroller.IdleWatch);
            block.TriggerExit_Events.AddPersistentListener(() => Patroller.enabled = false);

            // The police prefab (kept inactive) with a baton and a pistol, pooled two to a node south of the start;
            // the node sends one out when the player comes within 80 units, up to WM.MaxPoliceNPCSpawn.
            var officer = Npc("Police_fs", Vector3.zero, EnemyAI_Alternate.NpcType.Police, EnemyAI_Alternate.ATTACK_TYPE.HandToHand);
            // The prefab object is deactivated as soon as it is built, so it does not act in the
            // scene.
            officer.gameObject.SetActive(false);
            officer.enabled = false;
            // The baton is set up like Thug2's bat but with damage 15, and it uses the same Swing
            // hitting window.
            var baton = officer.rightforearm.GetComponent<HitCheck>();
            baton.Attack_Type = HitCheck.AttackType.MeleeWeapon;
            baton.hasWeapon = true; baton.damage = 15; baton.Weapon_ReHit_Time = 1f; baton.Weapon_Attack_Range = 1.5f;
            baton.MeleeWeapon_Animation = new[] { "Swing" };
            officer.animator.AddClipEvents("Swing", (0.3f, "SetMeleeHittingTrue"), (0.6f, "SetMeleeHittingFalse"));
            // The officer carries the same pistol settings as the Gunman, so a spawned officer has
            // both a melee and a ranged attack.
            var gun = B.Obj("OfficerPistol", officer.rightforearm).AddComponent<WeaponScript>();
            gun.hasWeapon = true; gun.damage = 10; gun.Weapon_Attack_Range = 6f;
            gun.attack_Per_Busts = 2; gun.remainingBurst = 2; gun.fireRate = 0.3f;
            // The officer sits at the origin, so the muzzle at (0, 0.5, 0.8) is 0.5 up and 0.8
            // forward along z from its feet.
            officer.rangedWeapons.RayCast_Pos = B.At("OfficerMuzzle", officer.gameObject, 0, 0.5f, 0.8f).gameObject;
            officer.rangedWeapons.hitLayers = 1;
            officer.rangedWeapons.enemyTags = new System.Collections.Generic.List<string> { "Player", "PlayerCar" };
            officer.animator.AddClipEvents("Fire", (0.1f, "FireAnimCall"));
            // The node is placed at (10, 0, -85) as a Police node, with the inactive officer as
            // the object it spawns.
            var police = NewNode("PoliceNode", PedestrianNodes, new Vector3(10, 0, -85), Nodes.NodeType.Police, officer);
            // The pool array has two empty slots, and noOfSpawns is also 2.
            police.pooledObjects = new EnemyAI_Alternate[2];
            police.noOfSpawns = 2;
        }

        /// <summary>An NPC as its prefab holds it: body, agent, health and bar, vision, forearms, weapon holders.</summary>
        static EnemyAI_Alternate Npc(string name, Vector3 at, EnemyAI_Alternate.NpcType type, EnemyAI_Alternate.ATTACK_TYPE attack)
        {
            // Only Enemy NPCs get the "Enemy" tag. Police and Friendly NPCs are both tagged
            // "Pedestrian".
            var g = B.Obj(name, World, true, type == EnemyAI_Alternate.NpcType.Enemy ? "Enemy" : "Pedestrian");
            g.transform.position = at;
            g.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);   // from the feet up, as the body stands
            var rb = g.AddComponent<Rigidbody>();
            // A kinematic body is moved by its transform or agent, not by forces or collisions.
            rb.isKinematic = true;
            var anim = g.AddComponent<Animator>();
            // Both punch clips open the hit window at 0.3 and close it at 0.6, the same timing the
            // Swing clips use.
            anim.AddClipEvents("PunchA", (0.3f, "SetMeleeHittingTrue"), (0.6f, "SetMeleeHittingFalse"));
            anim.AddClipEvents("PunchB", (0.3f, "SetMeleeHittingTrue"), (0.6f, "SetMeleeHittingFalse"));
            var nma = g.AddComponent<NavMeshAgent>();
            // The agent and AICharacterControl start disabled. The patroller is the only NPC here
            // that turns them back on.
            nma.enabled = false;
            var aicc = g.AddComponent<AICharacterControl>();
            // AICharacterControl gets a new ThirdPersonCharacter on the same object as its
            // character.
            aicc.character = g.AddComponent<ThirdPersonCharacter>();
            aicc.enabled = false;
            var audio = g.AddComponent<AudioSource>();
            var hm = g.AddComponent<HealthManager>();
            // The chained assignment sets both health and maxHealth to 100.
            hm.maxHealth = hm.health = 100;
            var h2h = g.AddComponent<HandToHandCombat>();
            h2h.Hand2Hand_AttackRange = 1.2f;
            // OptimizedPedestrians starts disabled. isSM_Specific is true only for Enemy NPCs.
            var op = g.AddComponent<OptimizedPedestrians>();
            op.enabled = false;
            op.isSM_Specific = type == EnemyAI_Alternate.NpcType.Enemy;
            op._cacheTransform = g.transform; op._cacheRigidbody = rb; op.animator = anim; op.gl = GM.gl; op.wm = WM;
            op.characterMesh = B.Add<SkinnedMeshRenderer>(name + "Mesh", g);

            // EnemyAI_Alternate is added after every component it references, so each of them can
            // be assigned right away.
            var eai = g.AddComponent<EnemyAI_Alternate>();
            eai.gameManager = GM; eai.NPCType = type; eai.Current_Attack_Type = attack;
            eai.Optimized_AI = EnemyAI_Alternate.OPTIMIZED_AI.NO;
            eai.OnCollsionHit_Tags = new[] { "PlayerCar" };   // a car the player drives runs him over
            eai.NPCState = EnemyAI_Alternate.NPC_STATE.Idle_Watch;
            eai.animator = anim; eai.hm = hm; eai._transform = g.transform; eai.cacheRigibody = rb; eai.aicc = aicc; eai.nma = nma;
            // op and eai keep references to each other.
            eai.op = op; op.eai = eai;
            eai.audioSource = audio;
            eai.getHitAudio = new[] { new AudioClip(), new AudioClip() };
            eai.FA_Voice_PrePanic = new[] { new AudioClip() };
            eai.FA_Voice_PostPanic = new[] { new AudioClip() };
            eai.hand2handCombat = h2h;
            eai.meleeWeapons = g.AddComponent<MeleeWeapons>();
            eai.meleeWeapons.eai = eai;
            eai.rangedWeapons = g.AddComponent<RangedWeapons>();
            eai.rangedWeapons.eai = eai;

            eai.bloodParticle = B.Obj(name + "Blood", g, false);
            eai.bloodParticle.AddComponent<ParticleSystem>();
            eai.carHitBlood = B.Add<ParticleSystem>(name + "CarHitBlood", g, false);
            eai.bloodSplash_Ground = B.Obj(name + "BloodSplash", World, false);

            // Vision and forearms sit on Ignore Raycast so the NPC's own shots and sight lines pass them.
            eai.EnemyVision = B.Obj(name + "EnemyVision", g);
            // The sight trigger is a child of EnemyVision. Turning EnemyVision off, as Walker
            // does, switches it off too.
            var vision = B.Obj(name + "Vision", eai.EnemyVision);
            vision.layer = 2;
            // The sphere is a trigger of radius 8, so it registers overlaps without blocking
            // anything.
            var sc = vision.AddComponent<SphereCollider>();
            sc.isTrigger = true; sc.radius = 8f;
            vision.AddComponent<Rigidbody>().isKinematic = true;   // its own body: what enters it does not touch the NPC's
            vision.AddComponent<PlayerDetected>().eai = eai;
            // Only the right forearm gets a HitCheck and a RightHand child. The left forearm is
            // just a bare collider object from Forearm.
            eai.rightforearm = Forearm(name + "RightForearm", g);
            eai.rightforearm.AddComponent<HitCheck>().eai = eai;
            B.Obj(name + "RightHand", eai.rightforearm);
            eai.leftforearm = Forearm(name + "LeftForearm", g);

            eai.HealthBarRoot = B.Obj(name + "HealthBarRoot", g);
            B.Obj(name + "HealthBar", eai.HealthBarRoot).AddComponent<EnemyHealthBarScript>();
            // The car detector holds the DetectingObstacles component given to aicardetector.
            var detector = B.Obj(name + "CarDetector", g, false);
            eai.aicardetector = detector.AddComponent<DetectingObstacles>();
            return eai;
        }

        /// <summary>
        /// Builds a forearm as a child of the body on layer 2, with a trigger BoxCollider that
        /// starts disabled. Until that collider is enabled, the forearm registers no trigger
        /// contacts.
        /// </summary>
        static GameObject Forearm(string name, GameObject body)
        {
            var f = B.Obj(name, body);
            f.layer = 2;
            var c = f.AddComponent<BoxCollider>();
            c.isTrigger = true;
            c.enabled = false;
            return f;
        }
    }
}
