/*
 * Drives one equippable player weapon: it holds the weapon's settings, swaps the on-screen buttons
 * and effects when the weapon is selected, fires rays or projectiles, applies melee trigger hits,
 * throws items and keeps ammunition counts. Awake fetches GameManager, UIController, PlayerScript
 * and the button manager, and most other methods depend on those references. Switch records this
 * weapon on PlayerScript as the current melee, ranged or throw weapon and builds the matching
 * buttons and ammo slots. Clip and reserve counts change through firing, reloading and pickups,
 * and are mirrored to PlayerPrefs when isPlayerPrefActive is set.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class PlayerWeaponObject : MonoBehaviour
{
    private GameManager GM;
    private UIController UIC;
    private PlayerScript PS;

    [HideInInspector]
    public PlayerWeaponButtonManager PWBM;
    /// <summary>
    /// Set by WS_InventoryContent.AddItemButton for melee, ranged and throwable weapons.
    /// </summary>
    public WS_InventoryItem W_MRT_InventoryButton;

    //A, Weapon General Info
    public int W_ID;
    public WeaponType W_Type;
    public int W_DamageAmount;
    public bool W_ShowBlood;
    public bool W_IsAvailable;
    public Sprite W_Icon;
    /// <summary>
    /// Only colliders with these tags take damage from a ray hit or a melee trigger; other ray hits
    /// just get an impact effect.
    /// </summary>
    public List<string> TargetTags;
    /// <summary>
    /// Mask passed to the raycast in ShootRayCast, so layers outside it are passed through.
    /// </summary>
    public LayerMask layersToShoot;

    [Header("========== ANIMATION SETTINGS ==========")]
    public int W_Animation_ID;
    public float W_Locomotion_Strafe_MoveID;
    public bool isStrafe;
    public float W_DrawDuration;
    public float W_HostlerDuration;

    [Header("========== AUDIO SETTINGS ==========")]
    //B, Weapon Audio SFx Holders
    public AudioClip W_SFx;
    public AudioClip W_Draw_SFx;
    public AudioClip W_Holster_SFx;
    public AudioClip W_Reload_SFx;
    public AudioClip W_Looped_SFx;
    public AudioSource W_AudioSource;

    [Header("========== PARTICLES SFX SETTINGS ==========")]
    //C, Weapon Particle SFx Holders
    public ParticleSystem W_PFx;
    public ParticleSystem W_Looped_PFx;
    /// <summary>
    /// Created on the first melee Switch and reused afterwards; every Switch stops it first.
    /// </summary>
    private ParticleSystem SpawnedLoopParticle;
    public Transform Looped_PFx_SpawnPoint;
    public Light SP_PointLight;
    public bool SP_DimDL;

    public Sprite W_ButtonSprite;
    public GameObject laserMesh;


    [Header("========== FPS View SETTINGS ==========")]
    public FPS_Weapon fps_gun;
    public GameObject fps_camera;
    public ParticleSystem fps_muzzle;

    [Header("========== HAND COMBAT SETTINGS ==========")]
    //D, Weapon Specific Settings
    public bool HasSpecialAttack;
    /// <summary>
    /// A hand-to-hand weapon can own two inventory buttons, one per HandToHandType, both filled in
    /// by AddItemButton.
    /// </summary>
    public WS_InventoryItem W_HH_MR_InventoryButton;
    public WS_InventoryItem W_HH_T_InventoryButton;

    [Header("========== MELEE WEAPON SETTINGS ==========")]
    //E, Melee Weapon Settings
    public int W_MeleeAttackID;
    public bool hasHealth;

    [Header("========== RANGED WEAPON SETTINGS ==========")]
    //F, Ranged Weapon Settings
    public RangeWeaponType rangedWeaponType;
    /// <summary>
    /// RW_TotalAmmo is the reserve, RW_CurrentAmmo the rounds in the clip and RW_AmmoSlotsLimit the
    /// clip size; reloading moves rounds from reserve to clip.
    /// </summary>
    public int RW_TotalAmmo_MAX;
    public int RW_TotalAmmo;
    public int RW_AmmoSlotsLimit;
    public int RW_CurrentAmmo;
    public Transform ProjectileSpawnPoint;
    public Transform ProjectileDirection;
    public GameObject ProjectilePrefab;
    /// <summary>
    /// Kept between shots, so ShootRayCast reuses the last camera when the view matches neither
    /// branch.
    /// </summary>
    Transform rayOrigin;

    //Raycast Based
    public bool laserPoint;
    RaycastHit hit;
    LineRenderer lineRenderer;
    public GameObject concreteImpact_PFX;
    public GameObject metal_PFX;
    public bool isPanicAllowed;

    [Header("========== THROWABLE WEAPON SETTINGS ==========")]
    //G, Throwable Weapon Settings
    public int W_ThrowAttackID;
    public int TW_TotalAmmo_MAX;
    public int TW_TotalAmmo;
    public int TW_AmmoSlotsLimit;
    /// <summary>
    /// Lowered by one on each ThrowProjectile call and passed to the throw ammo slots in the UI.
    /// </summary>
    public int TW_CurrentAmmo;
    public Transform ThrowableDirection;
    public GameObject ThrowablePrefab;

    [Header("========== WEAPON PLAYERPREF SETTINGS ==========")]
    //H, Player Preferences Settings
    public string PlayerPref_ID;
    public bool ResetPlayerPref;
    public bool isPlayerPrefActive;

    //End of ==SETTINGS==
    public enum WeaponType
    {
        /// <summary>
        /// Each value selects one branch of Switch; HandToHand clears all three current-weapon
        /// references on PlayerScript.
        /// </summary>
        HandToHand,
        MeleeWeapon,
        RangedWeapon,
        ThrowableWeapon
    }
    public enum RangeWeaponType
    {
        /// <summary>
        /// Chooses between ShootRayCast and ShootProjectile in Shoot_RangedWeapon.
        /// </summary>
        raycast,
        Projectile
    }

    void Awake()
    {
        // The object named GameManager must exist when this runs, or the lookups below fail.
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        UIC = GM.uicontroller;
        PS = GM.playerObject.GetComponent<PlayerScript>();
        PWBM = UIC.PWBM;

        //A, PlayerPref Section for Ranged Weapons.
        if (PlayerPref_ID != "Null")
        {
            if (ResetPlayerPref == true)
            {
                // A reset writes the defaults, 50 reserve rounds and a full clip, but leaves this
                // run's fields as set on the component; stored values are only loaded while reset
                // is off.
                PlayerPrefs.SetInt("TotalAmmo_" + PlayerPref_ID, 50);
                PlayerPrefs.SetInt("CurrentAmmo_" + PlayerPref_ID, RW_AmmoSlotsLimit);
                ResetPlayerPref = false;
            }
            //This is for runtime usage as weapon depletes, its ammo is being saved to the playerPreferences
            else if (isPlayerPrefActive == true)
            {
                // Missing keys fall back to 50 reserve rounds and a full clip, e.g.
                // RW_AmmoSlotsLimit 12 gives a clip of 12.
                RW_TotalAmmo = PlayerPrefs.GetInt("TotalAmmo_" + PlayerPref_ID, 50);
                RW_CurrentAmmo = PlayerPrefs.GetInt("CurrentAmmo_" + PlayerPref_ID, RW_AmmoSlotsLimit);
            }
        }

        //B, Hand to hand special attack button
        if (W_Type == WeaponType.HandToHand)
        {
            if (HasSpecialAttack)
            {
                PWBM.HH_SpecialAttack.SetActive(true);

            }
            else
            {
                PWBM.HH_SpecialAttack.SetActive(false);
            }
        }

        //Laser Specific Code
        if (laserPoint == true)
        {
            // Needed only for laser weapons; others leave lineRenderer unset.
            lineRenderer = GetComponent<LineRenderer>();
        }
    }

    //Switch System
    public void Switch(WS_InventoryItem.HandToHandType _HHType)
    {
        // Effects of the previous selection are stopped before the new type is set up, whatever
        // that type is.
        if (SpawnedLoopParticle)
        {
            SpawnedLoopParticle.Stop(true);

            if (SP_PointLight)
            {
                SP_PointLight.enabled = false;
            }
        }

        if (W_Type == WeaponType.HandToHand)
        {
            // Selecting the throwable half of a hand-to-hand weapon only hides the throw buttons
            // and keeps the rest of the layout as it is.
            if (_HHType == WS_InventoryItem.HandToHandType.HH_Throwable)
            {
                PWBM.TW_ButtonHolder.SetActive(false);
            }
            else
            {
                PWBM.DisableAllButtons();

                PWBM.HH_Button.GetComponent<Image>().sprite = W_ButtonSprite;
                PWBM.HH_Button.SetActive(true);

                if (HasSpecialAttack)
                {
                    PWBM.HH_SpecialAttack.SetActive(true);
                }
                else
                {
                    PWBM.HH_SpecialAttack.SetActive(false);
                }
            }

            // Hand-to-hand leaves no current weapon on PlayerScript, so all three references are
            // cleared.
            ProjectileDirection.GetComponent<LineRenderer>().enabled = false;
            PS.currentMeleeWeapon = null;
            PS.currentRangedWeapon = null;
            PS.currentThrowWeapon = null;
        }
        else if (W_Type == WeaponType.MeleeWeapon)
        {
            PWBM.DisableAllButtons();
            PWBM.MW_UseButton.GetComponent<Image>().sprite = W_ButtonSprite;
            PWBM.MW_ButtonHolder.SetActive(true);

            if (W_Looped_PFx)
            {
                if (!SpawnedLoopParticle)
                {
                    // Spawned as a child of this weapon at the spawn point, so it follows the
                    // weapon.
                    SpawnedLoopParticle = Instantiate(W_Looped_PFx, Looped_PFx_SpawnPoint.position, Looped_PFx_SpawnPoint.rotation, gameObject.transform);
                }

                SpawnedLoopParticle.Play(true);

                if (SP_PointLight)
                {
                    SP_PointLight.enabled = true;
                }
            }

            if (W_Looped_SFx)
            {
                // The loop clip replaces whatever clip the shared audio source held and keeps
                // playing until something else stops it.
                W_AudioSource.clip = W_Looped_SFx;
                W_AudioSource.loop = true;
                W_AudioSource.playOnAwake = true;
                W_AudioSource.Play();
            }

            //Deactivate The Line Renderer if it is Enabled
            ProjectileDirection.GetComponent<LineRenderer>().enabled = false;
            PS.currentMeleeWeapon = this;
            PS.currentRangedWeapon = null;
            PS.currentThrowWeapon = null;
        }
        else if (W_Type == WeaponType.RangedWeapon)
        {
            PWBM.DisableAllButtons();
            PWBM.RW_UseButton.GetComponent<Image>().sprite = W_ButtonSprite;
            PWBM.RW_ButtonHolder.SetActive(true);

            // Rebuilds the clip display with RW_CurrentAmmo filled slots out of RW_AmmoSlotsLimit,
            // and the call after it refreshes the reserve text.
            PWBM.Instantiate_RWAmmoSlots(RW_AmmoSlotsLimit, RW_CurrentAmmo);
            UpdateTotalAmmoCount();

            if (laserPoint == true)
            {
                // The aiming line is shown only for weapons with laserPoint set.
                ProjectileDirection.GetComponent<LineRenderer>().enabled = true;
            }
            else
            {
                ProjectileDirection.GetComponent<LineRenderer>().enabled = false;
            }
            PS.currentRangedWeapon = this;
            PS.currentMeleeWeapon = null;
            PS.currentThrowWeapon = null;
        }
        else if (W_Type == WeaponType.ThrowableWeapon)
        {
            // Unlike the other branches, DisableAllButtons isn't called here, so buttons already
            // visible stay on screen beside the throw buttons.
            PWBM.TW_UseButton.GetComponent<Image>().sprite = W_ButtonSprite;
            PWBM.TW_ButtonHolder.SetActive(true);

            PWBM.Instantiate_TWAmmoSlots(TW_AmmoSlotsLimit, TW_CurrentAmmo);

            //Deactivate The Line Renderer if it is Enabled
            ProjectileDirection.GetComponent<LineRenderer>().enabled = false;
            PS.currentThrowWeapon = this;
            PS.currentMeleeWeapon = null;
            PS.currentRangedWeapon = null;
        }
    }
    public void FPSWeaponDequip()
    {
        // Both FPS helpers do nothing when no first-person model is assigned.
        if (fps_gun)
           fps_gun.PutAway();
    }
    public void FPSWeaponEquip()
    {
        if (fps_gun)
            fps_gun.draw();
    }

    public void Shoot_RangedWeapon()
    {
        if (rangedWeaponType == RangeWeaponType.Projectile)
        {
            ShootProjectile();
        }
        else
        {
            ShootRayCast();
        }
    }

    //PROJECTILE BASED WEAPON
    public void ShootProjectile()
    {
        // With an empty clip no projectile is spawned and PlayerScript is asked to reload.
        if (RW_CurrentAmmo > 0)
        {
            GameObject P_Object
                = Instantiate(ProjectilePrefab, ProjectileSpawnPoint.position, ProjectileDirection.rotation);

            // The projectile takes the aim rotation of ProjectileDirection and flies along its
            // forward axis at 10 units per second.
            P_Object.GetComponent<Rigidbody>().velocity = P_Object.transform.forward * 10f;

            RW_CurrentAmmo--;

            if (W_SFx)
            {
                W_AudioSource.Stop();
                // The particle flash plays only when a firing sound is assigned, since it sits
                // inside that check.
                W_PFx.Play();
                W_AudioSource.PlayOneShot(W_SFx);
            }

            if (isPlayerPrefActive == true)
            {
                PlayerPrefs.SetInt("CurrentAmmo_" + PlayerPref_ID, RW_CurrentAmmo);
            }
            // The clip display is updated from the new count, e.g. limit 12 and 7 left shows 7
            // filled slots.
            PWBM.Deplete_RWAmmoSlot(RW_AmmoSlotsLimit, RW_CurrentAmmo);
        }
        else
        {
            PS.W_Reload();
        }
    }

    //RAYCAST BASED WEAPON
    public void ShootRayCast()
    {

        if (RW_CurrentAmmo > 0)
        {
            // Panic is raised as soon as a round is fired, whether or not the ray hits.
            if(isPanicAllowed)
            {
                GM.wm.StartPanic();
            }
            if (W_SFx)
            {
                W_AudioSource.Stop();

                // In first-person view the third-person muzzle effect is skipped; the FPS muzzle
                // below plays instead.
                if (GM.viewType != GameManager.ViewType.FPS)
                {
                    W_PFx.Play();
                }
                W_AudioSource.PlayOneShot(W_SFx);
            }
            // The ray starts from whichever camera is active. If the view is neither FPS nor TPS,
            // rayOrigin keeps the value from the previous shot and stays unset before the
            // first one.
            if (GM.viewType == GameManager.ViewType.FPS)
            {
                rayOrigin = fps_camera.transform;
                fps_gun.fire();
                if (fps_muzzle)
                fps_muzzle.Play();
            }
            else if (GM.viewType == GameManager.ViewType.TD)
            {
                rayOrigin = GM.player_Cam.transform;
            }
            // The ray reaches at most 200 units from the camera along its forward axis.
            if (Physics.Raycast(rayOrigin.position, rayOrigin.forward, out hit, 200f, layersToShoot))
            {

                if (TargetTags.Contains(hit.collider.tag))
                {
                    // A tagged hit damages an EnemyAI_Alternate if it has one, otherwise a
                    // PropHealth; tagged objects with neither take nothing.
                    if (hit.transform.GetComponent<EnemyAI_Alternate>())
                    {
                        hit.transform.GetComponent<EnemyAI_Alternate>().GetHit(W_DamageAmount, true, true);
                    }
                    else if (hit.transform.GetComponent<PropHealth>())
                    {
                        hit.transform.GetComponent<PropHealth>().GetDamage();
                    }
                }
                else
                {
                    // Trigger colliders that aren't targets get no impact effect.
                    if (!hit.collider.isTrigger)
                    {
                       GameObject Impact = null;

                        if (hit.transform.GetComponent<CarScript>())
                        {
                            // Cars take a fixed 5 damage, not W_DamageAmount, and get the metal
                            // effect.
                            hit.transform.GetComponent<CarScript>().GetHit(5, transform,true);
                            // The effect sits 0.025 units off the surface along the normal, and
                            // its up axis is turned to face along the normal.
                            Impact = Instantiate(metal_PFX, hit.point + hit.normal * 0.025f, Quaternion.FromToRotation(Vector3.up, hit.normal));
                        }
                        else
                        {
                            Impact = Instantiate(concreteImpact_PFX, hit.point + hit.normal * 0.025f, Quaternion.FromToRotation(Vector3.up, hit.normal));
                        }
                        // Parenting to the struck collider makes the impact mark move with that
                        // object.
                        Impact.transform.parent = hit.collider.transform;
                    }
                }
            }

            // A round is used on every shot, hit or miss.
            RW_CurrentAmmo--;

            if (isPlayerPrefActive == true)
            {
                PlayerPrefs.SetInt("CurrentAmmo_" + PlayerPref_ID, RW_CurrentAmmo);
            }

            PWBM.Deplete_RWAmmoSlot(RW_AmmoSlotsLimit, RW_CurrentAmmo);

        }
        else
        {
            PS.W_Reload();
            // An empty clip also plays the reload animation on the first-person model.
            if (fps_gun)
                fps_gun.reload();
        }
    }

    /// <summary>
    /// Fires at a given target: the projectile is turned toward a point 0.5 units above the
    /// target's position and sent at 20 units per second.
    /// </summary>
    public void ShootProjectile(Transform Target)
    {
        if (RW_CurrentAmmo > 0)
        {
            GameObject P_Object
                = Instantiate(ProjectilePrefab, ProjectileSpawnPoint.position, ProjectileDirection.rotation);

            P_Object.transform.LookAt(new Vector3(Target.position.x, Target.position.y + 0.5f, Target.position.z));
            P_Object.GetComponent<Rigidbody>().velocity = P_Object.transform.forward * 20f;

            RW_CurrentAmmo--;
            // The slot display is updated here before the effects play.
            PWBM.Deplete_RWAmmoSlot(RW_AmmoSlotsLimit, RW_CurrentAmmo);

            if (W_SFx)
            {
                W_AudioSource.Stop();
                W_AudioSource.PlayOneShot(W_SFx);
            }

            if (W_PFx)
            {
                W_PFx.Play();
            }

            if (isPlayerPrefActive == true)
            {
                PlayerPrefs.SetInt("CurrentAmmo_" + PlayerPref_ID, RW_CurrentAmmo);
            }
        }
        else
        {
            PS.W_Reload();
        }
    }


    //Weapon Reload Mechanic
    public void ReloadWeapon()
    {
        // Starts the delayed reload by name; each call starts another run.
        StartCoroutine("ReloadWeapon_Delay");
    }
    IEnumerator ReloadWeapon_Delay()
    {
        if (fps_gun)
            fps_gun.reload();

        // The reload waits 0.25 seconds of scaled game time before moving rounds.
        yield return new WaitForSeconds(0.25f);
        // Nothing happens, not even the sound, when the reserve is empty or the clip is already
        // full.
        if (RW_TotalAmmo > 0 && RW_CurrentAmmo < RW_AmmoSlotsLimit)
        {
            if (RW_TotalAmmo >= RW_AmmoSlotsLimit)
            {
                // The whole gap is moved. Example: limit 12, current 4, total 30 gives current 12
                // and total 22; since current is below the limit here, Abs just gives the gap.
                int current = RW_CurrentAmmo;

                RW_CurrentAmmo = RW_AmmoSlotsLimit;

                RW_TotalAmmo -= Mathf.Abs(current - RW_AmmoSlotsLimit);

                UpdateTotalAmmoCount();
            }
            else
            {
                // When the reserve can't fill the clip, only the missing rounds the reserve holds
                // are moved. Example: limit 12, current 4, total 5 gives current 9 and total 0.
                int moved = Mathf.Min(RW_TotalAmmo, RW_AmmoSlotsLimit - RW_CurrentAmmo);
                RW_CurrentAmmo += moved;

                RW_TotalAmmo -= moved;

                UpdateTotalAmmoCount();
            }


            // The slot display is rebuilt rather than updated, since several slots refill at once.
            PWBM.Instantiate_RWAmmoSlots(RW_AmmoSlotsLimit, RW_CurrentAmmo);

            if (W_Reload_SFx)
            {
                W_AudioSource.PlayOneShot(W_Reload_SFx);
            }

        }
    }

    //Change Weapon Ammo UI Text Quantity Number
    public void UpdateTotalAmmoCount()
    {
        if (PWBM)
        {
            // Shows the reserve in brackets, e.g. 22 becomes "(22)".
            PWBM.RW_AmmoCount.text = "(" + RW_TotalAmmo.ToString() + ")";


            // Both counts are saved here, so every caller that refreshes the text also persists
            // ammo; without PWBM nothing is shown or saved.
            if (isPlayerPrefActive == true)
            {
                PlayerPrefs.SetInt("TotalAmmo_" + PlayerPref_ID, RW_TotalAmmo);
                PlayerPrefs.SetInt("CurrentAmmo_" + PlayerPref_ID, RW_CurrentAmmo);
            }
        }
    }

    public void AmmoIncrement(int WA_ID, int IncrementAmount)
    {
        // Each weapon checks the pickup's ID, so only the matching weapon, and only while it is
        // available, gains the rounds.
        if (WA_ID == W_ID)
        {
            if (W_IsAvailable == true)
            {
                RW_TotalAmmo += IncrementAmount;
                UpdateTotalAmmoCount();
            }
        }
    }

    //Set If a Weapon is equipped
    public void SetWeaponAvailability(bool isAvailable)
    {
        // Looks the references up again if PS isn't set yet, e.g. when this runs before Awake.
        if (!PS)
        {
            GM = GameObject.Find("GameManager").GetComponent<GameManager>();
            PS = GM.playerObject.GetComponent<PlayerScript>();

        }
        W_IsAvailable = isAvailable;
        // The first time a weapon ID is set, a flag is stored and an analytics event sent, so each
        // ID is reported once across sessions whatever isAvailable is.
        if(PlayerPrefs.GetInt("WeaponID" + W_ID.ToString(),0 ) == 0)
        {
            PlayerPrefs.SetInt("WeaponID" + W_ID.ToString(), 1);
            AnalyticsEvent.Custom("WeaponAcquired : " + W_ID.ToString(), null);
        }

		// PlayerScript then rebuilds the inventory from the new availability.
		PS.ReInitializeWeaponsInventory ();
    }

    void OnTriggerEnter(Collider col)
    {
        // Contacts count only while PlayerScript reports a melee swing; the three checks are
        // separate, so one collider can match several.
        if (TargetTags.Contains(col.gameObject.tag))
        {
            if (col.GetComponent<EnemyAI_Alternate>() && PS.meleeHitting)
            {
                ApplyMeleeWeaponDamage(col);
            }
            if (col.CompareTag("PlayerCar")  && PS.meleeHitting)
            {
                // The car script is looked up on the parent, and the car takes a fixed 5 damage.
                col.GetComponentInParent<CarScript>().GetHit(5,transform,false);
            }
            if (col.gameObject.GetComponent<ResourceCollectionItem>() && PS.meleeHitting)
            {
                col.gameObject.GetComponent<ResourceCollectionItem>().ApplyHitDamage(transform);
            }
        }
    }

    void ApplyMeleeWeaponDamage(Collider col)
    {
        if (col.gameObject.GetComponent<EnemyAI_Alternate>())
        {
            // SetCanBeHit is called before GetHit on the same enemy.
            col.gameObject.GetComponent<EnemyAI_Alternate>().SetCanBeHit();

            if (GM.GameVideoMode)
            {
                // In video mode the field itself is switched off, so blood stays off for this
                // weapon for later hits too.
                W_ShowBlood = false;
            }

            col.gameObject.GetComponent<EnemyAI_Alternate>().GetHit(W_DamageAmount, W_ShowBlood, false);
            W_AudioSource.PlayOneShot(W_SFx);
        }
    }
    public void MeleeWeaponSwingSFx()
    {
    }

    public void ThrowProjectile(float _Distance)
    {
        //Every Throw
        GameObject TP_Object
            = Instantiate(ThrowablePrefab, ThrowableDirection.position, ThrowableDirection.rotation);

        // One throw always uses one round and updates the throw slot display.
        TW_CurrentAmmo--;

        PWBM.Deplete_TWAmmoSlot(TW_AmmoSlotsLimit, TW_CurrentAmmo);

        //If Ninja Blade
        if (TP_Object.GetComponent<NinjaBlades>())
        {
            // Blades fly straight along the throw direction at 20 units per second.
            TP_Object.GetComponent<Rigidbody>().velocity = TP_Object.transform.forward * 20f;
        }

        //If Napalm Or Explosion
        if (TP_Object.GetComponent<GenericExplosion>())
        {
            // Smoke bombs get no launch force here.
            if (TP_Object.GetComponent<GenericExplosion>().itemType != GenericExplosion.ItemType.SmokeBomb)
            {

                // Flat-ground launch speed at 45 degrees is v = sqrt(g·d), with 1.5 taken off the
                // distance. Example: distance 11.5 gives sqrt(98), about 9.9. A distance under 1.5
                // gives 0, so the item drops in front.
                float Velocity = Mathf.Sqrt((9.8f * Mathf.Max(0f, _Distance - 1.5f)) / 1f);

                // The throw point is tilted to 45 degrees up just for this impulse, then set back
                // to level.
                ThrowableDirection.localRotation = Quaternion.Euler(-45f, 0, 0);

            // An impulse changes velocity by impulse over mass, so the computed speed holds
            // exactly only for a body of mass 1.
            TP_Object.GetComponent<Rigidbody>().AddForce((ThrowableDirection.forward * Velocity), ForceMode.Impulse);

                ThrowableDirection.localRotation = Quaternion.Euler(0, 0, 0);
            }
        }
    }
}
