/*
 * Builds inventory buttons for weapons: each call instantiates a button under this object, gives
 * it the button manager and weapon data, and stores a link back to it on the weapon. Hand-to-hand
 * weapons keep separate links for their melee-ranged and throwable buttons; every other type keeps
 * one.
 */
using System.Collections.Generic;
using UnityEngine;

public class WS_InventoryContent : MonoBehaviour
{
    
    public PlayerWeaponButtonManager PWBM;
    public List<WS_InventoryItem> ItemButtons;

    // Use this for initialization
    void Start()
    {
    }

    public void AddItemButton(int _ID, Sprite _Icon, PlayerWeaponObject.WeaponType _WType, GameObject _ButtonPrefab, WS_InventoryItem.HandToHandType _HHType, PlayerWeaponObject _pwo)
    {
        GameObject ItemButton = Instantiate(_ButtonPrefab, transform);
        // Scale is reset to one after parenting under this object, which can change it.
        ItemButton.transform.localScale = Vector3.one;
        ItemButtons.Add(ItemButton.GetComponent<WS_InventoryItem>());
        // PWBM is assigned before InitializeItemButton runs, so it is already set then.
        ItemButton.GetComponent<WS_InventoryItem>().PWBM = PWBM;
        ItemButton.GetComponent<WS_InventoryItem>().InitializeItemButton(_ID, _Icon, _WType, _HHType, _pwo);

        if (_pwo.W_Type == PlayerWeaponObject.WeaponType.HandToHand)
        {
            // A hand-to-hand type other than these two leaves the weapon without a link to this
            // button.
            if (_HHType == WS_InventoryItem.HandToHandType.HH_MeleeRanged)
            {
                _pwo.W_HH_MR_InventoryButton = ItemButton.GetComponent<WS_InventoryItem>();
            }
            else if (_HHType == WS_InventoryItem.HandToHandType.HH_Throwable)
            {
                _pwo.W_HH_T_InventoryButton = ItemButton.GetComponent<WS_InventoryItem>();
            }
        }
        else if (_pwo.W_Type == PlayerWeaponObject.WeaponType.MeleeWeapon
            || _pwo.W_Type == PlayerWeaponObject.WeaponType.RangedWeapon
            || _pwo.W_Type == PlayerWeaponObject.WeaponType.ThrowableWeapon)
        {
            _pwo.W_MRT_InventoryButton = ItemButton.GetComponent<WS_InventoryItem>();
        }
    }
}
