/*
 * Drives the player's on-screen weapon controls: the hand-to-hand, melee, ranged and throwable
 * buttons, the two ammo rings, and two slide-out weapon switcher trays. One tray holds melee and
 * ranged items, the other throwables. Awake stores the instance in a static field, finds the
 * player through the GameManager object and runs the player's inventory setup followed by its save
 * loading. The trays share the flags WS_MR_isActive and WS_T_isActive, and each tray opens only
 * while neither flag is set. Asking for one tray while the other is open closes the other first
 * and retries after the slide time. Item presses go to the player script, and SetSelectionUI moves
 * the tray highlights.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerWeaponButtonManager : MonoBehaviour
{
    public static PlayerWeaponButtonManager PWBM_Instance;

    GameManager GM;
    PlayerScript PS;

    public GameObject AmmoSlotObject_Prefab;
    public Button WeaponSwitcherButton;

    [Header("========== WEAPON SWITCHER INVENTORY ==========")]
    public RectTransform WS_MeleeRanged;
    public Button WS_MR_OC_Button;
    public RectTransform WS_MR_ArrowIcon;
    public WS_InventoryContent WS_MR_IC;
    public RectTransform WS_MR_SelectionUI;

    public RectTransform WS_Throwable;
    public Button WS_T_OC_Button;
    public RectTransform WS_T_ArrowIcon;
    public WS_InventoryContent WS_T_IC;
    public RectTransform WS_T_SelectionUI;

    /// <summary>
    /// Each flag is set only at the end of its tray's opening slide and cleared only at the end of
    /// its closing slide, so both stay unchanged while a slide runs.
    /// </summary>
    bool WS_MR_isActive, WS_T_isActive;
    public GameObject WS_ItemButtonPrefab;

    public Sprite CloseTrayArrow;
    public Sprite OpenTraySwitch_MR;
    public Sprite OpenTraySwitch_T;

    [Header("========== HAND TO HAND ==========")]
    public GameObject HH_Button;
    public GameObject HH_SpecialAttack;

    [Header("========== MELEE WEAPON ==========")]
    public GameObject MW_ButtonHolder;
    public Button MW_UseButton;

    [Header("========== RANGED WEAPON ==========")]
    public GameObject RW_ButtonHolder;
    public AmmoSlotHolder RW_AmmoSlotHolder;
    public Button RW_UseButton;
    public Button RW_ReloadButton;
    public Text RW_AmmoCount;
    public GameObject MeleeRanged_Tray;

    [Header("========== THROWABLE WEAPON ==========")]
    public GameObject TW_ButtonHolder;
    public AmmoSlotHolder TW_AmmoSlotHolder;
    public Button TW_UseButton;
    public GameObject ThrowWeapon_Tray;

    void Awake()
    {
        PWBM_Instance = this;
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        PS = GM.playerObject.GetComponent<PlayerScript>();

        // Inventory setup runs before save loading, and both run in Awake, ahead of any Start
        // method.
        PS.InitializeWeaponsInventory();
        PS.LoadSaveWeapons();
    }

    public void DisableAllButtons()
    {
        // Hides the hand-to-hand buttons and the melee and ranged holders; the throwable holder
        // and the weapon switcher are not touched here.
        HH_Button.SetActive(false);
        HH_SpecialAttack.SetActive(false);
        MW_ButtonHolder.SetActive(false);
        RW_ButtonHolder.SetActive(false);
    }

    public void SetButtonInteractibility(bool isInteractable)
    {
        // Locks or unlocks every weapon control at once, including each item button in both trays.
        // The use buttons also have their Image raycastTarget switched so a locked button's image
        // stops catching pointer events; the reload button only changes interactable.
        WeaponSwitcherButton.interactable = isInteractable;

        HH_Button.GetComponent<Button>().interactable = isInteractable;
        HH_SpecialAttack.GetComponent<Button>().interactable = isInteractable;

        MW_UseButton.interactable = isInteractable;
        MW_UseButton.GetComponent<Image>().raycastTarget = isInteractable;

        RW_UseButton.interactable = isInteractable;
        RW_UseButton.GetComponent<Image>().raycastTarget = isInteractable;
        RW_ReloadButton.interactable = isInteractable;

        TW_UseButton.interactable = isInteractable;
        TW_UseButton.GetComponent<Image>().raycastTarget = isInteractable;

        for (int i = 0; i < WS_MR_IC.ItemButtons.Count; i ++)
        {
            WS_MR_IC.ItemButtons[i].GetComponent<Button>().interactable = isInteractable;
        }
        for (int i = 0; i < WS_T_IC.ItemButtons.Count; i++)
        {
            WS_T_IC.ItemButtons[i].GetComponent<Button>().interactable = isInteractable;
        }
    }

    public void Instantiate_RWAmmoSlots(int MaxAmmoSlots, int CurrentAmmo)
    {
        // Ranged and throwable rings each have their own holder but share one slot prefab; the
        // Instantiate methods rebuild a ring, while the Deplete methods only fade spent slots in
        // the existing one.
        RW_AmmoSlotHolder.AddAmmoSlots(AmmoSlotObject_Prefab, MaxAmmoSlots, CurrentAmmo);
    }

    public void Deplete_RWAmmoSlot(int MaxAmmoSlots, int CurrentAmmo)
    {
        RW_AmmoSlotHolder.DepleteAmmoSlot(MaxAmmoSlots, CurrentAmmo);
    }

    public void Instantiate_TWAmmoSlots(int MaxAmmoSlots, int CurrentAmmo)
    {
        TW_AmmoSlotHolder.AddAmmoSlots(AmmoSlotObject_Prefab, MaxAmmoSlots, CurrentAmmo);
    }

    public void Deplete_TWAmmoSlot(int MaxAmmoSlots, int CurrentAmmo)
    {
        TW_AmmoSlotHolder.DepleteAmmoSlot(MaxAmmoSlots, CurrentAmmo);
    }


    // Weapon Switcher Inventory Layout
    public void WS_OpenClose_MeleeRanged(float LerpTime)
    {
        // Each call starts its own coroutine; both tray buttons are made non-interactable during a
        // slide so they cannot start a second one.
        StartCoroutine(WS_OC_MR(LerpTime));
    }

    IEnumerator WS_OC_MR(float LerpTime)
    {
        // Opening happens only when neither tray is open. The tray is activated first so it is
        // visible while it slides, and the arrow shows the close sprite with the toggle button
        // moved to x -20 at scale 1.5.
        if (!WS_MR_isActive && !WS_T_isActive)
        {
            float ElapsedTime = 0;
            MeleeRanged_Tray.SetActive(true);
            WS_MR_OC_Button.interactable = false;
            WS_T_OC_Button.interactable = false;
            WS_MR_ArrowIcon.GetComponent<Image>().sprite = CloseTrayArrow;
            WS_MR_OC_Button.GetComponent<RectTransform>().anchoredPosition = new Vector2(-20, 0);
            WS_MR_OC_Button.GetComponent<RectTransform>().localScale = new Vector3(1.5f, 1.5f, 1.5f);

            // The x offset slides from 0 to -400 over LerpTime, so with LerpTime 0.2 it is -200 at
            // 0.1 s; y stays 50. With LerpTime 0 or less the loop is skipped and the tray jumps
            // straight to its end position.
            while (ElapsedTime < LerpTime)
            {
                WS_MeleeRanged.offsetMin = new Vector2(Mathf.Lerp(0, -400, ElapsedTime / LerpTime), 50);
                WS_MeleeRanged.offsetMax = new Vector2(Mathf.Lerp(0, -400, ElapsedTime / LerpTime), 50);
                ElapsedTime += Time.deltaTime;
                yield return null;
            }

            WS_MR_OC_Button.interactable = true;
            WS_T_OC_Button.interactable = true;
            // The loop exits before the fraction reaches 1, so the final offset is set explicitly.
            WS_MeleeRanged.offsetMin = new Vector2(-400, 50);
            WS_MeleeRanged.offsetMax = new Vector2(-400, 50);
            WS_MR_isActive = true;
        }
        else if (WS_MR_isActive && !WS_T_isActive)
        {
            // Closing slides x back from -400 to 0. The open sprite, the button at x -70 and scale
            // 3 are restored only after the slide, and the tray is hidden last.
            float ElapsedTime = 0;
            WS_MR_OC_Button.interactable = false;
            WS_T_OC_Button.interactable = false;

            while (ElapsedTime < LerpTime)
            {
                WS_MeleeRanged.offsetMin = new Vector2(Mathf.Lerp(-400, 0, ElapsedTime / LerpTime), 50);
                WS_MeleeRanged.offsetMax = new Vector2(Mathf.Lerp(-400, 0, ElapsedTime / LerpTime), 50);
                ElapsedTime += Time.deltaTime;
                yield return null;
            }

            WS_MR_OC_Button.interactable = true;
            WS_T_OC_Button.interactable = true;
            WS_MR_ArrowIcon.GetComponent<Image>().sprite = OpenTraySwitch_MR;
            WS_MR_OC_Button.GetComponent<RectTransform>().anchoredPosition = new Vector2(-70, 0);
            WS_MR_OC_Button.GetComponent<RectTransform>().localScale = new Vector3(3, 3, 3);

            WS_MeleeRanged.offsetMin = new Vector2(0, 50);
            WS_MeleeRanged.offsetMax = new Vector2(0, 50);
            MeleeRanged_Tray.SetActive(false);
            WS_MR_isActive = false;
        }
        else if(!WS_MR_isActive && WS_T_isActive)
        {
            // The throwable tray is open: close it first, then retry this request through
            // WS_OC_MR_R.
            WS_OpenClose_Throwable(LerpTime);
            StartCoroutine(WS_OC_MR_R(LerpTime));
        }
    }

    IEnumerator WS_OC_MR_R(float LerpTime)
    {
        // Waits one slide length, giving the throwable tray's closing slide LerpTime to run, then
        // toggles the melee/ranged tray again.
        yield return new WaitForSeconds(LerpTime);
        WS_OpenClose_MeleeRanged(LerpTime);
    }

    public void WS_OpenClose_Throwable(float LerpTime)
    {
        StartCoroutine(WS_OC_T(LerpTime));
    }

    /// <summary>
    /// Same as WS_OC_MR but for the throwable tray, which sits at a vertical offset of -55. Both
    /// tray buttons are locked while it slides, as there.
    /// </summary>
    IEnumerator WS_OC_T(float LerpTime)
    {
        if (!WS_T_isActive && !WS_MR_isActive)
        {
            float ElapsedTime = 0;
            ThrowWeapon_Tray.SetActive(true);
            WS_MR_OC_Button.interactable = false;
            WS_T_OC_Button.interactable = false;
            WS_T_OC_Button.GetComponent<RectTransform>().localScale = new Vector3(1.5f, 1.5f, 1.5f);

            while (ElapsedTime < LerpTime)
            {
                WS_Throwable.offsetMin = new Vector2(Mathf.Lerp(0, -400, ElapsedTime / LerpTime), -55);
                WS_Throwable.offsetMax = new Vector2(Mathf.Lerp(0, -400, ElapsedTime / LerpTime), -55);
                // Unlike the melee/ranged tray, the arrow sprite and button position are set on
                // every frame of the slide rather than once before it.
                WS_T_ArrowIcon.GetComponent<Image>().sprite = CloseTrayArrow;
                WS_T_OC_Button.GetComponent<RectTransform>().anchoredPosition = new Vector2(-20, 0);
                ElapsedTime += Time.deltaTime;
                yield return null;
            }

            WS_MR_OC_Button.interactable = true;
            WS_T_OC_Button.interactable = true;
            WS_Throwable.offsetMin = new Vector2(-400, -55);
            WS_Throwable.offsetMax = new Vector2(-400, -55);
            WS_T_isActive = true;
        }
        else if (WS_T_isActive && !WS_MR_isActive)
        {
            float ElapsedTime = 0;
            WS_MR_OC_Button.interactable = false;
            WS_T_OC_Button.interactable = false;

            while (ElapsedTime < LerpTime)
            {
                WS_Throwable.offsetMin = new Vector2(Mathf.Lerp(-400, 0, ElapsedTime / LerpTime), -55);
                WS_Throwable.offsetMax = new Vector2(Mathf.Lerp(-400, 0, ElapsedTime / LerpTime), -55);
                WS_T_ArrowIcon.GetComponent<Image>().sprite = OpenTraySwitch_T;
                WS_T_OC_Button.GetComponent<RectTransform>().anchoredPosition = new Vector2(-70, 0);
                // The closed throwable button uses scale 2, where the closed melee/ranged button
                // uses 3.
                WS_T_OC_Button.GetComponent<RectTransform>().localScale = new Vector3(2, 2, 2);
                ElapsedTime += Time.deltaTime;
                yield return null;
            }

            WS_MR_OC_Button.interactable = true;
            WS_T_OC_Button.interactable = true;
            WS_Throwable.offsetMin = new Vector2(0, -55);
            WS_Throwable.offsetMax = new Vector2(0, -55);
            ThrowWeapon_Tray.SetActive(false);
            // Closing also resets the arrow's local rotation to zero.
            WS_T_ArrowIcon.localRotation = Quaternion.Euler(0, 0, 0);
            WS_T_isActive = false;
        }
        else if(!WS_T_isActive && WS_MR_isActive)
        {
            // The melee/ranged tray is open: close it first, then retry this request through
            // WS_OC_T_R.
            WS_OpenClose_MeleeRanged(LerpTime);
            StartCoroutine(WS_OC_T_R(LerpTime));
        }
    }

    IEnumerator WS_OC_T_R(float LerpTime)
    {
        // Mirror of WS_OC_MR_R: waits one slide length, then toggles the throwable tray again.
        yield return new WaitForSeconds(LerpTime);
        WS_OpenClose_Throwable(LerpTime);
    }

    public void OnInventoryItemPressed(int _ID, PlayerWeaponObject.WeaponType _WType, WS_InventoryItem.HandToHandType _HHType)
    {
        // The weapon switch itself is done by the player script; this forwards only the item's id,
        // weapon type and hand-to-hand tray type.
        PS.WS_SwitchInventoryWeapon(_ID, _WType, _HHType);
    }

    public void SetSelectionUI(PlayerWeaponObject.WeaponType _WType, WS_InventoryItem.HandToHandType _HHType, RectTransform _RTransform, bool wasButtonPressed)
    {
        // Hand-to-hand items can sit in either tray, so _HHType picks which highlight moves; melee
        // and ranged items always use the melee/ranged tray, and throwables use the throwable
        // tray.
        if(_WType == PlayerWeaponObject.WeaponType.HandToHand)
        {
            if(_HHType == WS_InventoryItem.HandToHandType.HH_MeleeRanged)
            {
                // Only the highlight's x changes, copied from the item's local x; its y and z stay
                // as they were.
                Vector3 v3Pos = WS_MR_SelectionUI.localPosition;
                v3Pos.x = _RTransform.localPosition.x;
                WS_MR_SelectionUI.localPosition = v3Pos;

                // Only a button press toggles the tray, with a fixed 0.2 s slide, so a press
                // inside the open tray closes it; calls with wasButtonPressed false just move the
                // highlight.
                if(wasButtonPressed)
                {
                    WS_OpenClose_MeleeRanged(0.2f);
                }
            }
            else if(_HHType == WS_InventoryItem.HandToHandType.HH_Throwable)
            {
                Vector3 v3Pos = WS_T_SelectionUI.localPosition;
                v3Pos.x = _RTransform.localPosition.x;
                WS_T_SelectionUI.localPosition = v3Pos;

                if(wasButtonPressed)
                {
                    WS_OpenClose_Throwable(0.2f);
                }
            }
        }
        else if (_WType == PlayerWeaponObject.WeaponType.MeleeWeapon || _WType == PlayerWeaponObject.WeaponType.RangedWeapon)
        {
            Vector3 v3Pos = WS_MR_SelectionUI.localPosition;
            v3Pos.x = _RTransform.localPosition.x;
            WS_MR_SelectionUI.localPosition = v3Pos;

            // Same toggle as for hand-to-hand items in this tray.
            if (wasButtonPressed)
            {
                WS_OpenClose_MeleeRanged(0.2f);
            }
        }
        else if(_WType == PlayerWeaponObject.WeaponType.ThrowableWeapon)
        {
            Vector3 v3Pos = WS_T_SelectionUI.localPosition;
            v3Pos.x = _RTransform.localPosition.x;
            WS_T_SelectionUI.localPosition = v3Pos;

            // Same toggle as for hand-to-hand throwables, on the throwable tray.
            if (wasButtonPressed)
            {
                WS_OpenClose_Throwable(0.2f);
            }
        }
    }
}
