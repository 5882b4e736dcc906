/*
 * Inventory button holding one weapon's ID, icon, types and PlayerWeaponObject, filled by
 * InitializeItemButton. Start takes the shared PlayerWeaponButtonManager and shows the icon if the
 * weapon is available, so PWO must be set before Start. Presses forward the stored values to that
 * manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class WS_InventoryItem : MonoBehaviour
{
    public enum HandToHandType
    {
        None, HH_MeleeRanged, HH_Throwable
    }
    public HandToHandType HH_Type;
    public PlayerWeaponObject.WeaponType W_Type;
    public int Item_ID;
    public Image Item_Icon;

    public PlayerWeaponButtonManager PWBM;
    public PlayerWeaponObject PWO;

    private void Start()
    {
        PWBM = PlayerWeaponButtonManager.PWBM_Instance;
        ActivateInInventory();
    }

    public void ActivateInInventory()
    {
        // Only ever enables the icon; an unavailable weapon leaves it as it was.
        if (PWO.W_IsAvailable)
        {
            Item_Icon.enabled = true;
        }
    }

    public void InitializeItemButton(int _ID, Sprite _Icon, PlayerWeaponObject.WeaponType _WType, HandToHandType _HHType, PlayerWeaponObject _pwo)
    {
        Item_ID = _ID;
        Item_Icon.sprite = _Icon;
        W_Type = _WType;
        HH_Type = _HHType;
        PWO = _pwo;
    }

    public void OnItemButtonPressed()
    {
        PWBM.OnInventoryItemPressed(Item_ID, W_Type, HH_Type);
        PWBM.SetSelectionUI(W_Type, HH_Type, gameObject.GetComponent<RectTransform>(), true);
    }

    /// <summary>
    /// Same as OnItemButtonPressed except it passes false as the last SetSelectionUI argument.
    /// </summary>
    public void OnItemButtonPressedButNotPressed()
    {
        PWBM.OnInventoryItemPressed(Item_ID, W_Type, HH_Type);
        PWBM.SetSelectionUI(W_Type, HH_Type, gameObject.GetComponent<RectTransform>(), false);
    }
}
