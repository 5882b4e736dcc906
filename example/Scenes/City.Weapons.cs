// Scene 1, J8 and J9: the player's weapons (bare hands, a bat, a pistol, a grenade, and a rifle and blades the
// shop sells), the weapon HUD (trays, use/reload/throw buttons, ammo rings, weapon wheel), the special-attack zone,
// the throw state of the player's Animator, a target crate; and the view buttons (first person with its beta
// prompt, strafing, walk/run), the left-hand grip for two-handed guns and the world-map camera's panning.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HedgehogTeam.EasyTouch;

namespace Example
{
    public static partial class CityScene
    {
        /// <summary>
        /// The weapon-button manager made in BuildWeapons; the same instance is also stored on
        /// UI.PWBM and handed to both tray contents, so all three point at one object.
        /// </summary>
        public static PlayerWeaponButtonManager PWBM;

        /// <summary>
        /// Runs the view controls first, then builds the prefab holder, the HUD pieces
        /// PlayerWeaponButtonManager is given, the six weapons, the throw state, the special-attack
        /// zone and two crates. The weapons take the impact effects, muzzle, throw point, audio and
        /// flash from locals made earlier in this method, so that order must hold.
        /// </summary>
        static partial void BuildWeapons()
        {
            BuildViewControls();

            // Prefabs the weapons spawn: kept under an inactive holder, so only their copies wake.
            var prefabs = B.Obj("WeaponPrefabs", World, false);
            // Both impact effects go to every weapon the local Weapon function makes; the concrete
            // one is also the target crate's hit particle.
            var concrete = B.Add<ParticleSystem>("ConcreteImpact", prefabs).gameObject;
            var metal = B.Add<ParticleSystem>("MetalImpact", prefabs).gameObject;
            // Each lifetime passed to Projectile becomes its ProjectilePrefab's DestroyTime: 3 for
            // bullets and blades, 4 for the grenade.
            var bullet = Projectile("Bullet", prefabs, 3f);
            bullet.GetComponent<Rigidbody>().useGravity = false;   // shots fly straight; a grenade is lobbed and falls
            var grenade = Projectile("GrenadeProjectile", prefabs, 4f);
            // The grenade keeps its Rigidbody's default gravity and carries a GenericExplosion of
            // the Explosion type; it is the throwable prefab of weapon ID 3.
            grenade.AddComponent<GenericExplosion>().itemType = GenericExplosion.ItemType.Explosion;
            var blade = Projectile("BladeProjectile", prefabs, 3f);
            blade.GetComponent<Rigidbody>().useGravity = false;
            // Blades fly without gravity like bullets and carry NinjaBlades; weapon ID 5 throws
            // them.
            blade.AddComponent<NinjaBlades>();

            // The ammo-slot prefab's AmmoSlotObject points at the slot's own transform, image and
            // canvas group; PlayerWeaponButtonManager receives it as AmmoSlotObject_Prefab.
            var slot = UiObj("AmmoSlot", prefabs);
            var aso = slot.AddComponent<AmmoSlotObject>();
            aso.SlotTransform = slot.transform;
            aso.SlotImage = slot.AddComponent<Image>();
            aso.CG = slot.AddComponent<CanvasGroup>();
            aso.FadeSpeed = 4f;

            // The inventory-item prefab: its Icon image starts disabled and its button calls the
            // item's own OnItemButtonPressed; PlayerWeaponButtonManager receives it as
            // WS_ItemButtonPrefab.
            var item = UiObj("WeaponItem", prefabs);
            item.AddComponent<Image>();
            var itemScript = item.AddComponent<WS_InventoryItem>();
            itemScript.Item_Icon = B.Img("Icon", item);
            itemScript.Item_Icon.enabled = false;
            item.AddComponent<Button>().onClick.AddPersistentListener(itemScript.OnItemButtonPressed);

            // The weapon HUD.
            var hud = B.Obj("WeaponHUD", HUD);
            PWBM = hud.AddComponent<PlayerWeaponButtonManager>();
            UI.PWBM = PWBM;
            PWBM.AmmoSlotObject_Prefab = slot;
            PWBM.WS_ItemButtonPrefab = item;
            // The switcher calls GM.W_SwitchWeapon; the three tray sprites below are new Sprites
            // with only a name set.
            PWBM.WeaponSwitcherButton = B.Btn("WeaponSwitcher", hud, GM.W_SwitchWeapon);
            PWBM.CloseTrayArrow = new Sprite { name = "CloseTrayArrow" };
            PWBM.OpenTraySwitch_MR = new Sprite { name = "OpenTrayMR" };
            PWBM.OpenTraySwitch_T = new Sprite { name = "OpenTrayT" };

            PWBM.WS_MeleeRanged = UiObj("WS_MeleeRanged", hud).GetComponent<RectTransform>();
            // The tray button calls its open/close method with 0.2f; the tray holder is made off,
            // and its content is given PWBM back.
            PWBM.WS_MR_OC_Button = B.Btn("MeleeRangedTray", PWBM.WS_MeleeRanged.gameObject, () => PWBM.WS_OpenClose_MeleeRanged(0.2f));
            PWBM.WS_MR_OC_Button.gameObject.AddComponent<RectTransform>();
            PWBM.WS_MR_ArrowIcon = B.Img("MR_Arrow", PWBM.WS_MR_OC_Button.gameObject).rectTransform;
            PWBM.MeleeRanged_Tray = B.Obj("MeleeRanged_Tray", PWBM.WS_MeleeRanged.gameObject, false);
            PWBM.WS_MR_IC = B.Add<WS_InventoryContent>("MR_Content", PWBM.MeleeRanged_Tray);
            PWBM.WS_MR_IC.PWBM = PWBM;
            PWBM.WS_MR_SelectionUI = B.Img("MR_Selection", PWBM.MeleeRanged_Tray).rectTransform;

            // The throwable tray repeats the melee/ranged one above field for field, under
            // WS_Throwable.
            PWBM.WS_Throwable = UiObj("WS_Throwable", hud).GetComponent<RectTransform>();
            PWBM.WS_T_OC_Button = B.Btn("ThrowableTray", PWBM.WS_Throwable.gameObject, () => PWBM.WS_OpenClose_Throwable(0.2f));
            PWBM.WS_T_OC_Button.gameObject.AddComponent<RectTransform>();
            PWBM.WS_T_ArrowIcon = B.Img("T_Arrow", PWBM.WS_T_OC_Button.gameObject).rectTransform;
            PWBM.ThrowWeapon_Tray = B.Obj("ThrowWeapon_Tray", PWBM.WS_Throwable.gameObject, false);
            PWBM.WS_T_IC = B.Add<WS_InventoryContent>("T_Content", PWBM.ThrowWeapon_Tray);
            PWBM.WS_T_IC.PWBM = PWBM;
            PWBM.WS_T_SelectionUI = B.Img("T_Selection", PWBM.ThrowWeapon_Tray).rectTransform;

            // Punch and the MeleeAttack button both call GM.Player_MeleeAttackStart; Punch sits on
            // the HUD itself, the other in the melee holder.
            PWBM.HH_Button = B.Btn("Punch", hud, GM.Player_MeleeAttackStart).gameObject;
            // The special-attack button starts not interactable; the special-attack zone below is
            // given this same button as Special_button.
            var special = B.Btn("SpecialAttack", hud, GM.Player_SpecialAttack);
            special.interactable = false;
            PWBM.HH_SpecialAttack = special.gameObject;

            // The melee, ranged and throw holders are made off; the manager gets each with its use
            // button, ranged also a reload button, ammo text and ring, throw an ammo ring.
            PWBM.MW_ButtonHolder = B.Obj("MeleeButtons", hud, false);
            PWBM.MW_UseButton = B.Btn("MeleeAttack", PWBM.MW_ButtonHolder, GM.Player_MeleeAttackStart);
            B.Btn("NextMelee", PWBM.MW_ButtonHolder, GM.Player_SwitchMeleeWeapon);

            PWBM.RW_ButtonHolder = B.Obj("RangedButtons", hud, false);
            // Fire passes true to GM.Player_Firing; Reload calls GM.W_ReloadWeapon and NextRanged
            // cycles ranged weapons.
            PWBM.RW_UseButton = B.Btn("Fire", PWBM.RW_ButtonHolder, () => GM.Player_Firing(true));
            PWBM.RW_ReloadButton = B.Btn("Reload", PWBM.RW_ButtonHolder, GM.W_ReloadWeapon);
            B.Btn("NextRanged", PWBM.RW_ButtonHolder, GM.Player_SwitchRangedWeapon);
            PWBM.RW_AmmoCount = B.Txt("AmmoCount", PWBM.RW_ButtonHolder);
            PWBM.RW_AmmoSlotHolder = B.Add<AmmoSlotHolder>("RW_AmmoRing", PWBM.RW_ButtonHolder);

            PWBM.TW_ButtonHolder = B.Obj("ThrowButtons", hud, false);
            PWBM.TW_UseButton = B.Btn("Throw", PWBM.TW_ButtonHolder, GM.Player_ThrowWeaponAttackStart);
            B.Btn("NextThrowable", PWBM.TW_ButtonHolder, GM.Player_SwitchThrowableWeapon);
            PWBM.TW_AmmoSlotHolder = B.Add<AmmoSlotHolder>("TW_AmmoRing", PWBM.TW_ButtonHolder);

            // The weapon wheel; its swipe area turns it, typed here as the two turn buttons.
            var wheel = B.Obj("WeaponWheel", hud);
            // The wheel's weaponSelector_UI is stored on UI.WeaponSelector and given PS as its
            // player.
            UI.WeaponSelector = wheel.AddComponent<weaponSelector_UI>();
            UI.WeaponSelector.weaponwheel = B.Img("Wheel", wheel);
            UI.WeaponSelector.swipeArea = B.Add<QuickSwipe>("WheelSwipeArea", wheel);
            UI.WeaponSelector.player = PS;
            wheel.AddComponent<AudioSource>();
            B.Btn("WheelNext", wheel, UI.WeaponSelector.RotateClockWise);
            B.Btn("WheelPrevious", wheel, UI.WeaponSelector.RotateAntiClockWise);

            // The player's weapons, in ID order: 0 hands, 1 bat (sold at the BatShop), 2 pistol, 3 grenade, 4 rifle, 5 blades.
            var holder = B.Obj("Weapons", Player);
            // The aim line's renderer is off; its transform still serves every weapon as
            // ProjectileDirection.
            var aim = B.Obj("AimLine", Player);
            aim.AddComponent<LineRenderer>().enabled = false;
            // Muzzle and throw point are local to the player: 1.4 and 1.6 up, both 0.5 forward.
            var muzzle = B.Obj("Muzzle", Player).transform;
            muzzle.localPosition = new Vector3(0, 1.4f, 0.5f);
            var throwPoint = B.Obj("ThrowPoint", Player).transform;
            throwPoint.localPosition = new Vector3(0, 1.6f, 0.5f);
            // One AudioSource and one muzzle-flash ParticleSystem are shared by all six weapons
            // through the local Weapon function.
            var audio = holder.AddComponent<AudioSource>();
            var flash = B.Add<ParticleSystem>("MuzzleFlash", muzzle.gameObject);

            // Makes one weapon under the Weapons holder with what every weapon shares: blood on,
            // target tags Enemy and Prop, the shared audio, flash, aim, muzzle, throw point and
            // impact effects. Callers then add what only their type needs, through Gun or
            // Throwable.
            PlayerWeaponObject Weapon(string name, int id, PlayerWeaponObject.WeaponType type, int damage, bool owned)
            {
                var w = B.Add<PlayerWeaponObject>(name, holder);
                w.W_ID = id; w.W_Type = type; w.W_DamageAmount = damage; w.W_ShowBlood = true; w.W_IsAvailable = owned;
                w.W_Icon = new Sprite { name = name + "Icon" };
                w.W_ButtonSprite = new Sprite { name = name + "Button" };
                w.TargetTags = new List<string> { "Enemy", "Prop" };
                // ~(1 << 2) is ~4, every bit set but bit 2, which reads as -5 as an int.
                w.layersToShoot = ~(1 << 2); // all but Ignore Raycast
                w.W_AudioSource = audio;
                w.W_SFx = new AudioClip { name = name + "Sfx" };
                w.W_PFx = flash;
                w.ProjectileDirection = aim.transform;
                w.ProjectileSpawnPoint = muzzle;
                w.ThrowableDirection = throwPoint;
                w.concreteImpact_PFX = concrete;
                w.metal_PFX = metal;
                // Gun overwrites this with the weapon's name and turns isPlayerPrefActive on, so
                // Pistol and Rifle end with "Pistol" and "Rifle" while Hands, Bat, Grenade and
                // Blades keep "Null".
                w.PlayerPref_ID = "Null";
                // Fists and melee weapons hit through their trigger, on Ignore Raycast so that shots pass it.
                if (type <= PlayerWeaponObject.WeaponType.MeleeWeapon) { w.gameObject.layer = 2; w.gameObject.AddComponent<BoxCollider>().isTrigger = true; }
                return w;
            }
            // Owned from the start: hands, pistol and grenade; bat, rifle and blades start with
            // W_IsAvailable false.
            var hands = Weapon("Hands", 0, PlayerWeaponObject.WeaponType.HandToHand, 10, true);
            hands.HasSpecialAttack = true;
            var bat = Weapon("Bat", 1, PlayerWeaponObject.WeaponType.MeleeWeapon, 25, false);
            // The bat uses melee attack ID 1 and strafe-move ID 1.
            bat.W_MeleeAttackID = 1; bat.W_Locomotion_Strafe_MoveID = 1;
            // Pistol: a 12-round clip loaded full, animation and strafe-move ID 2, hitting by
            // raycast.
            var pistol = Gun(Weapon("Pistol", 2, PlayerWeaponObject.WeaponType.RangedWeapon, 20, true), 12, 2);
            pistol.rangedWeaponType = PlayerWeaponObject.RangeWeaponType.raycast;
            var grenades = Weapon("Grenade", 3, PlayerWeaponObject.WeaponType.ThrowableWeapon, 50, true);
            // Grenades: 3 slots, 3 in stock, throw attack ID 1; the blades below get 5 slots, none
            // in stock and throw attack ID 2.
            Throwable(grenades, grenade, 3, 3, 1);
            // Rifle: a 20-round clip, ID 3; as a Projectile weapon it fires the gravity-free
            // bullet prefab.
            var rifle = Gun(Weapon("Rifle", 4, PlayerWeaponObject.WeaponType.RangedWeapon, 30, false), 20, 3);
            rifle.rangedWeaponType = PlayerWeaponObject.RangeWeaponType.Projectile;
            rifle.ProjectilePrefab = bullet;
            Throwable(Weapon("Blades", 5, PlayerWeaponObject.WeaponType.ThrowableWeapon, 15, false), blade, 5, 0, 2);

            // The throw clip's state: it lets go between 0.3 and 0.5 of the clip and frees the player at 0.7.
            var throwState = ScriptableObject.CreateInstance<RangeThrowAttack_StateScript>();
            throwState.startFire = 0.3f; throwState.endFire = 0.5f; throwState.allowMovementAt = 0.7f;
            throwState.characterType = RangeThrowAttack_StateScript.CharacterType.Player;
            Player.GetComponent<Animator>().AddStateBehaviour("ThrowAttack", throwState);

            // The special-attack zone in front of the player, with the action button it shows for "D_" objects.
            var zone = B.Obj("SpecialAttackZone", Player);
            zone.layer = 2; // Ignore Raycast, so the player's shots pass it
            // Centred 1 up and 1 forward of the player with radius 1.5, the zone reaches from 0.5
            // behind to 2.5 in front in local units.
            zone.transform.localPosition = new Vector3(0, 1, 1);
            var zc = zone.AddComponent<SphereCollider>();
            zc.isTrigger = true; zc.radius = 1.5f;
            var sz = zone.AddComponent<SpecialAttackZoneScript>();
            sz.targetTags = new List<string> { "Enemy" };
            sz.Special_button = special;
            // The action button is passed no click handler here.
            sz.Action_button = B.Btn("Action", hud, null, false);
            sz.Player_parent = Player;
            // Named with the "D_" prefix the zone looks for; its box collider is not a trigger.
            var pickable = B.Obj("D_Crate", World);
            pickable.transform.position = new Vector3(25, 0, 5);
            pickable.AddComponent<BoxCollider>();

            // A crate down the player camera's line of sight, for shots to land on.
            var crate = B.Obj("TargetCrate", World, true, "Prop");
            crate.transform.position = new Vector3(10, 0, 30);
            // A 4-unit cube collider; PropHealth starts at 100 with the concrete impact effect as
            // its hit particle.
            crate.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
            crate.AddComponent<AudioSource>();
            var ph = crate.AddComponent<PropHealth>();
            ph.propHealth = 100; ph.hitParticle = concrete; ph.hitSound = new AudioClip { name = "CrateHit" };
            // The crate's TweenRotation is added switched off.
            crate.AddComponent<TweenRotation>().enabled = false;
        }

        /// <summary>
        /// Fills a ranged weapon's fields: clip sets both the slot limit and the loaded ammo, total
        /// ammo starts at 50 under a 200 cap, animId sets both animation and strafe-move IDs, and
        /// each gun gets its own FPS_Weapon under the first-person camera.
        /// </summary>
        static PlayerWeaponObject Gun(PlayerWeaponObject w, int clip, int animId)
        {
            w.RW_AmmoSlotsLimit = clip; w.RW_CurrentAmmo = clip; w.RW_TotalAmmo = 50; w.RW_TotalAmmo_MAX = 200;
            w.W_Animation_ID = animId; w.W_Locomotion_Strafe_MoveID = animId; w.isStrafe = true;
            w.PlayerPref_ID = w.name; w.isPlayerPrefActive = true; w.isPanicAllowed = true;
            w.W_Reload_SFx = new AudioClip { name = w.name + "Reload" };
            // For the pistol this makes FPS_Pistol under FpsCam, which BuildPlayer has already
            // made because Build runs it first.
            w.fps_gun = B.Add<FPS_Weapon>("FPS_" + w.name, FpsCam);
            w.fps_camera = FpsCam;
            return w;
        }

        /// <summary>
        /// Sets a throwable weapon's prefab, slot limit, starting stock and throw attack ID; every
        /// throwable is capped at 10.
        /// </summary>
        static void Throwable(PlayerWeaponObject w, GameObject prefab, int limit, int total, int attackId)
        {
            w.ThrowablePrefab = prefab;
            w.TW_AmmoSlotsLimit = limit; w.TW_TotalAmmo = total; w.TW_TotalAmmo_MAX = 10; w.W_ThrowAttackID = attackId;
        }

        /// <summary>
        /// A projectile prefab: a Rigidbody, a trigger sphere so it raises trigger events instead
        /// of bouncing off, and its lifetime in DestroyTime.
        /// </summary>
        static GameObject Projectile(string name, GameObject parent, float life)
        {
            var g = B.Obj(name, parent);
            g.AddComponent<Rigidbody>();
            g.AddComponent<SphereCollider>().isTrigger = true;
            g.AddComponent<ProjectilePrefab>().DestroyTime = life;
            return g;
        }

        /// <summary>
        /// Adds a RectTransform so the object can fill the manager's RectTransform fields.
        /// </summary>
        static GameObject UiObj(string name, GameObject parent)
        {
            var g = B.Obj(name, parent);
            g.AddComponent<RectTransform>();
            return g;
        }

        /// <summary>J8: view, strafe and walk/run buttons, the first-person beta prompt, the crosshair, the left-hand
        /// grip two-handed guns snap to, and the world-map camera that pans while its pad is held.</summary>
        static void BuildViewControls()
        {
            // The crosshair image is handed to UI.CrossHair as its GameObject.
            UI.CrossHair = B.Img("CrossHair", HUD, false).gameObject;
            B.Btn("SwitchView", HUD, GM.SwitchCamera_Player);
            B.Btn("Strafe", HUD, GM.ToggleStrafing);
            B.Btn("WalkRun", HUD, GM.Player_WalkRun);
            // Accept hides the beta panel and then calls GM.SwitchCamera_BetaAccept, in listener
            // order; Decline only hides it.
            var accept = B.Btn("BetaAccept", UI.fps_beta, () => UI.fps_beta.SetActive(false));
            accept.onClick.AddPersistentListener(GM.SwitchCamera_BetaAccept);
            B.Btn("BetaDecline", UI.fps_beta, () => UI.fps_beta.SetActive(false));
            // The left-hand grip is a child of the player, so it follows the player's transform.
            GM._IKSnaping.StratureLeftPoint = B.Obj("LeftHandGrip", Player).transform;

            // GM.WorldMapCam comes from BuildPlayer and the slider from BuildHud, both run before
            // BuildWeapons, so neither is null here.
            var map = GM.WorldMapCam;
            map.transform.position = new Vector3(0, 0, 0);
            // Euler(90, 0, 0) points the map camera straight down onto the ground plane.
            map.transform.rotation = Quaternion.Euler(90, 0, 0);
            var move = map.gameObject.AddComponent<WorldCameraMove>();
            move._cacheTransform = map.transform;
            move.cam = map;
            move.sensitivityX = move.sensitivityY = 1f;
            // Starts the orthographic size at the slider's value, 100 within its 50–300 range.
            map.orthographicSize = UI.WorldMapSlider.value;
        }
    }
}
