using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Invector.CharacterController;

/// <summary>
/// The player's weapon controller. It sits on the player next to vTopDownController and the
/// Animator, holds the weapon list, fills the weapon trays, switches weapons and passes the HUD's
/// attack, fire, reload and throw buttons to the equipped PlayerWeaponObject.
/// </summary>
public class PlayerScript : MonoBehaviour
{
    // Found in Awake, not set in the inspector.
    [System.NonSerialized]
    public GameManager gm;
    [System.NonSerialized]
    public vTopDownController vtdc;
    [System.NonSerialized]
    public Transform _transform;

    [Header("========== WEAPONS ==========")]
    // Index in this list is the weapon's ID everywhere: inventory buttons, shop buyid and ammo
    // pickups' WA_ID. Index 0 is bare hands.
    public List<PlayerWeaponObject> PlayerWeapons = new List<PlayerWeaponObject>();
    public int CurrentEquippedWeapon;
    public int CurrentEquippedThrowableWeapon;
    // Set by PlayerWeaponObject.Switch; at most one is not null.
    [System.NonSerialized]
    public PlayerWeaponObject currentMeleeWeapon;
    [System.NonSerialized]
    public PlayerWeaponObject currentRangedWeapon;
    [System.NonSerialized]
    public PlayerWeaponObject currentThrowWeapon;

    [Header("========== STATE ==========")]
    public bool meleeHitting;
    public bool inDynamicAction;
    // Kept up to date by enemyInSight; WorldManager panics these NPCs and throws aim at the nearest.
    public List<GameObject> enemiesInSight = new List<GameObject>();

    private Animator animator;
    private PlayerWeaponButtonManager PWBM;
    private bool isThrowing;
    private bool hasThrown;

    // The swing's damage window; weapon colliders only hurt while meleeHitting is true.
    private const float MeleeHitTime = 0.5f;
    // Throw distance used when no enemy is in sight.
    private const float DefaultThrowDistance = 10f;

    void Awake()
    {
        CacheReferences();
    }

    // PlayerWeaponButtonManager builds the inventory from its own Awake, which may run before this
    // object's Awake, so both paths fetch the references.
    void CacheReferences()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        vtdc = GetComponent<vTopDownController>();
        animator = GetComponent<Animator>();
        _transform = transform;
    }

    //Inventory
    public void InitializeWeaponsInventory()
    {
        CacheReferences();
        PWBM = PlayerWeaponButtonManager.PWBM_Instance;

        // Weapons set in the inspector are kept; otherwise the player's own weapons are taken in
        // W_ID order.
        if (PlayerWeapons.Count == 0)
        {
            PlayerWeapons = new List<PlayerWeaponObject>(GetComponentsInChildren<PlayerWeaponObject>(true));
            PlayerWeapons.Sort((a, b) => a.W_ID.CompareTo(b.W_ID));
        }

        // Bare hands go in both trays: first in the melee/ranged tray and first in the throwable
        // tray, where they stand for "no throwable". The weapon wheel relies on this order.
        for (int i = 0; i < PlayerWeapons.Count; i++)
        {
            PlayerWeaponObject w = PlayerWeapons[i];

            if (w.W_Type == PlayerWeaponObject.WeaponType.HandToHand)
            {
                PWBM.WS_MR_IC.AddItemButton(i, w.W_Icon, w.W_Type, PWBM.WS_ItemButtonPrefab, WS_InventoryItem.HandToHandType.HH_MeleeRanged, w);
                PWBM.WS_T_IC.AddItemButton(i, w.W_Icon, w.W_Type, PWBM.WS_ItemButtonPrefab, WS_InventoryItem.HandToHandType.HH_Throwable, w);
            }
            else if (w.W_Type == PlayerWeaponObject.WeaponType.ThrowableWeapon)
            {
                PWBM.WS_T_IC.AddItemButton(i, w.W_Icon, w.W_Type, PWBM.WS_ItemButtonPrefab, WS_InventoryItem.HandToHandType.None, w);
            }
            else
            {
                PWBM.WS_MR_IC.AddItemButton(i, w.W_Icon, w.W_Type, PWBM.WS_ItemButtonPrefab, WS_InventoryItem.HandToHandType.None, w);
            }
        }
    }

    // A weapon counts as owned once SetWeaponAvailability has marked "WeaponID<W_ID>". Ranged ammo
    // is read back as PlayerWeaponObject.Awake reads it.
    public void LoadSaveWeapons()
    {
        for (int i = 0; i < PlayerWeapons.Count; i++)
        {
            PlayerWeaponObject w = PlayerWeapons[i];

            if (PlayerPrefs.GetInt("WeaponID" + w.W_ID.ToString(), 0) == 1)
            {
                w.W_IsAvailable = true;
            }

            if (w.PlayerPref_ID != "Null" && w.isPlayerPrefActive && !w.ResetPlayerPref)
            {
                w.RW_TotalAmmo = PlayerPrefs.GetInt("TotalAmmo_" + w.PlayerPref_ID, 50);
                w.RW_CurrentAmmo = PlayerPrefs.GetInt("CurrentAmmo_" + w.PlayerPref_ID, w.RW_AmmoSlotsLimit);
            }
        }
    }

    // Called when a weapon's availability changes: shows the newly owned icons and lets the weapon
    // wheel count them.
    public void ReInitializeWeaponsInventory()
    {
        // SetWeaponAvailability can run before the trays are built.
        if (!PWBM)
        {
            return;
        }

        for (int i = 0; i < PWBM.WS_MR_IC.ItemButtons.Count; i++)
        {
            PWBM.WS_MR_IC.ItemButtons[i].ActivateInInventory();
        }
        for (int i = 0; i < PWBM.WS_T_IC.ItemButtons.Count; i++)
        {
            PWBM.WS_T_IC.ItemButtons[i].ActivateInInventory();
        }

        if (gm.uicontroller.WeaponSelector)
        {
            gm.uicontroller.WeaponSelector.CheckMaxWeapons();
        }
    }

    //Switching
    public void WS_SwitchInventoryWeapon(int _ID, PlayerWeaponObject.WeaponType _WType, WS_InventoryItem.HandToHandType _HHType)
    {
        PlayerWeaponObject w = PlayerWeapons[_ID];

        if (!w.W_IsAvailable)
        {
            return;
        }

        // The throwable slot is separate: it changes only the throw buttons and leaves the held
        // melee or ranged weapon as it is.
        if (_WType == PlayerWeaponObject.WeaponType.ThrowableWeapon || _HHType == WS_InventoryItem.HandToHandType.HH_Throwable)
        {
            CurrentEquippedThrowableWeapon = _ID;

            if (_WType == PlayerWeaponObject.WeaponType.ThrowableWeapon)
            {
                LoadThrowable(w);
            }
            w.Switch(_HHType);
            return;
        }

        if (gm.viewType == GameManager.ViewType.FPS)
        {
            PlayerWeapons[CurrentEquippedWeapon].FPSWeaponDequip();
        }

        CurrentEquippedWeapon = _ID;
        w.Switch(_HHType);

        // In FPS view the player always strafes, so only the view model changes. Otherwise the
        // weapon decides strafing, which also sets its strafe locomotion and the crosshair.
        if (gm.viewType == GameManager.ViewType.FPS)
        {
            w.FPSWeaponEquip();
        }
        else
        {
            gm.ToggleStrafingState(w.isStrafe);
        }
    }

    public void NextMeleeWeapon()
    {
        NextWeapon(PlayerWeaponObject.WeaponType.MeleeWeapon, CurrentEquippedWeapon);
    }

    public void NextRangedWeapon()
    {
        NextWeapon(PlayerWeaponObject.WeaponType.RangedWeapon, CurrentEquippedWeapon);
    }

    public void NextThrowableWeapon()
    {
        NextWeapon(PlayerWeaponObject.WeaponType.ThrowableWeapon, CurrentEquippedThrowableWeapon);
    }

    // Takes the next owned weapon of that type after the current one, wrapping round the list. It
    // goes through the weapon's tray button so the tray's selection marker follows.
    void NextWeapon(PlayerWeaponObject.WeaponType _WType, int current)
    {
        for (int n = 1; n <= PlayerWeapons.Count; n++)
        {
            int i = (current + n) % PlayerWeapons.Count;

            if (PlayerWeapons[i].W_Type == _WType && PlayerWeapons[i].W_IsAvailable)
            {
                if (i != current)
                {
                    PlayerWeapons[i].W_MRT_InventoryButton.OnItemButtonPressedButNotPressed();
                }
                return;
            }
        }
    }

    // Puts weapons away (before a car or shop): ends any swing or throw and goes back to bare
    // hands in both trays.
    public void ResetPlayerWeaponSystem()
    {
        StopCoroutine("MeleeHitWindow");
        meleeHitting = false;
        ThrowWeaponAttack_End();

        for (int i = 0; i < PlayerWeapons.Count; i++)
        {
            if (PlayerWeapons[i].W_Type == PlayerWeaponObject.WeaponType.HandToHand)
            {
                PlayerWeapons[i].W_HH_T_InventoryButton.OnItemButtonPressedButNotPressed();
                PlayerWeapons[i].W_HH_MR_InventoryButton.OnItemButtonPressedButNotPressed();
                return;
            }
        }
    }

    // The weapon wheel calls this before equipping. No script here starts an idle animation, so
    // there is nothing to cancel.
    public void CancelIdle()
    {
    }

    //Ranged
    public void Firing()
    {
        W_UseRangedWeapon(true);
    }

    public void StopFiring()
    {
        W_UseRangedWeapon(false);
    }

    // One shot per press. An empty clip makes the weapon ask for a reload itself. The held weapon
    // is used rather than currentRangedWeapon, because choosing a throwable clears that field while
    // the gun and its buttons stay up.
    public void W_UseRangedWeapon(bool isUsing)
    {
        PlayerWeaponObject w = PlayerWeapons[CurrentEquippedWeapon];

        if (isUsing && w.W_Type == PlayerWeaponObject.WeaponType.RangedWeapon && !inDynamicAction)
        {
            w.Shoot_RangedWeapon();
        }
    }

    public void W_Reload()
    {
        PlayerWeaponObject w = PlayerWeapons[CurrentEquippedWeapon];

        if (w.W_Type == PlayerWeaponObject.WeaponType.RangedWeapon)
        {
            w.ReloadWeapon();
        }
    }

    //Melee
    // Bare hands or the held melee weapon swing; their trigger colliders deal damage for the
    // length of the swing.
    public void MeleeAttack_Start()
    {
        if (meleeHitting || inDynamicAction || PlayerWeapons[CurrentEquippedWeapon].W_Type == PlayerWeaponObject.WeaponType.RangedWeapon)
        {
            return;
        }

        animator.SetInteger("MeleeAttackID", PlayerWeapons[CurrentEquippedWeapon].W_MeleeAttackID);
        animator.SetTrigger("MeleeAttack");
        StartCoroutine("MeleeHitWindow");
    }

    IEnumerator MeleeHitWindow()
    {
        meleeHitting = true;
        yield return new WaitForSeconds(MeleeHitTime);
        meleeHitting = false;
    }

    // Hand-to-hand takedown on the enemy standing in the special attack zone.
    public void SpecialAttack()
    {
        SpecialAttackZoneScript zone = GetComponentInChildren<SpecialAttackZoneScript>();

        if (!PlayerWeapons[CurrentEquippedWeapon].HasSpecialAttack || !zone || !zone.currentTarget)
        {
            return;
        }

        EnemyAI_Alternate enemy = zone.currentTarget.GetComponent<EnemyAI_Alternate>();
        if (!enemy || enemy.isDead)
        {
            return;
        }

        _transform.LookAt(new Vector3(enemy.transform.position.x, _transform.position.y, enemy.transform.position.z));
        animator.SetTrigger("SpecialAttack");

        // The enemy's own takedown hit, which its knocked-out animation would call.
        enemy.CallGetHitFromAnimator();

        // The target is down, so the zone no longer offers it.
        zone.currentTarget = null;
        zone.Special_button.interactable = false;
    }

    //Throwable
    // Starts the throw animation; RangeThrowAttack_StateScript on that state calls ThrowBladesFire
    // inside its fire window and ThrowWeaponAttack_End after it. The player stands still meanwhile.
    public void ThrowWeaponAttack_Start()
    {
        PlayerWeaponObject tw = PlayerWeapons[CurrentEquippedThrowableWeapon];

        if (isThrowing || tw.W_Type != PlayerWeaponObject.WeaponType.ThrowableWeapon || !tw.W_IsAvailable)
        {
            return;
        }

        if (tw.TW_CurrentAmmo <= 0)
        {
            LoadThrowable(tw);
            PWBM.Instantiate_TWAmmoSlots(tw.TW_AmmoSlotsLimit, tw.TW_CurrentAmmo);

            if (tw.TW_CurrentAmmo <= 0)
            {
                return;
            }
        }

        isThrowing = true;
        hasThrown = false;
        gm.LockUnlockPlayerMovement(true);

        // The state is played by name, so its RangeThrowAttack_StateScript starts timing now.
        animator.SetInteger("ThrowAttackID", tw.W_ThrowAttackID);
        animator.Play("ThrowAttack");
    }

    // Called every frame of the fire window, so only the first call of a throw lets go.
    public void ThrowBladesFire()
    {
        if (!isThrowing || hasThrown)
        {
            return;
        }
        hasThrown = true;

        // Lobbed throws land on the nearest enemy in sight. The launch formula needs at least 1.5.
        float distance = DefaultThrowDistance;
        float nearest = float.MaxValue;
        for (int i = 0; i < enemiesInSight.Count; i++)
        {
            if (enemiesInSight[i].activeInHierarchy)
            {
                float d = Vector3.Distance(_transform.position, enemiesInSight[i].transform.position);
                if (d < nearest)
                {
                    nearest = d;
                }
            }
        }
        if (nearest < float.MaxValue)
        {
            distance = Mathf.Max(nearest, 1.5f);
        }

        PlayerWeapons[CurrentEquippedThrowableWeapon].ThrowProjectile(distance);
    }

    // Called every frame after the window, so only the first call ends the throw.
    public void ThrowWeaponAttack_End()
    {
        if (!isThrowing)
        {
            return;
        }
        isThrowing = false;
        gm.LockUnlockPlayerMovement(false);
    }

    // A throwable throws from TW_CurrentAmmo, while buying fills TW_TotalAmmo. The missing rounds
    // are moved across as a ranged reload does: limit 5, current 2, total 5 gives 5 and 2.
    void LoadThrowable(PlayerWeaponObject tw)
    {
        int take = Mathf.Min(tw.TW_AmmoSlotsLimit - tw.TW_CurrentAmmo, tw.TW_TotalAmmo);

        if (take > 0)
        {
            tw.TW_CurrentAmmo += take;
            tw.TW_TotalAmmo -= take;
        }
    }
}
