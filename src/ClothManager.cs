using UnityEngine;

/// <summary>
/// The apparel shop's till. Tapping an item calls SelectItem (its Clothprice records the price
/// here); the Buy button calls BuyCurrentItem, which charges the cash only when there is enough,
/// then saves the item as owned (ConstantCloths keys), wears it (the "CDC_" keys that
/// ClothsForCarsToni reads), redresses the models and hides the bought item from the shop.
/// </summary>
public class ClothManager : MonoBehaviour
{
    public enum ClothType
    {
        Heads,
        Shirts,
        Trouser,
        Shoes
    }

    // Charges through the game's inventory when set; without one (a scene with no GameManager)
    // the saved cash is charged directly.
    public GameManager gm;
    public int _i_CostOfCurrentPurchasingItem;
    public Clothprice _currentItem;
    // Shown when the cash is short; optional.
    public GameObject _go_NotEnoughCash;
    // Models wearing the saved outfit, redressed after a purchase.
    public ClothsForCarsToni[] _dressedModels = new ClothsForCarsToni[0];

    public void SelectItem(Clothprice item)
    {
        _currentItem = item;
        item.SetPriceOfCurrentCloth();
    }

    public void BuyCurrentItem()
    {
        if (_currentItem == null)
        {
            return;
        }

        if (GetCash() < _i_CostOfCurrentPurchasingItem)
        {
            if (_go_NotEnoughCash)
            {
                _go_NotEnoughCash.SetActive(true);
            }
            return;
        }

        if (gm)
        {
            gm.UseResource(GameManager.ResourceType.Cash, _i_CostOfCurrentPurchasingItem);
        }
        else
        {
            PlayerPrefs.SetFloat(GameManager.ResourceType.Cash, GetCash() - _i_CostOfCurrentPurchasingItem);
        }

        int id = _currentItem.IDOfItem;
        if (_currentItem.TypeOfItem == ClothType.Heads)
        {
            PlayerPrefs.SetInt(ConstantCloths.PC_HEADS[id], 1);
            PlayerPrefs.SetInt("CDC_Head", id);
        }
        else if (_currentItem.TypeOfItem == ClothType.Shirts)
        {
            PlayerPrefs.SetInt(ConstantCloths.PC_SHIRT[id], 1);
            PlayerPrefs.SetInt("CDC_Shirt", id);
        }
        else if (_currentItem.TypeOfItem == ClothType.Trouser)
        {
            PlayerPrefs.SetInt(ConstantCloths.PC_TROUSER[id], 1);
            PlayerPrefs.SetInt("CDC_Trouser", id);
        }
        else if (_currentItem.TypeOfItem == ClothType.Shoes)
        {
            PlayerPrefs.SetInt(ConstantCloths.PC_SHOES[id], 1);
            PlayerPrefs.SetInt("CDC_Shoes", id);
        }
        // Opens the city's cloth shop door (WantedPlaceSpawner).
        PlayerPrefs.SetInt("isPurchasedAnyThingYet", 1);

        for (int i = 0; i < _dressedModels.Length; i++)
        {
            _dressedModels[i].GetCurrentDressCode();
        }

        _currentItem.SetMeFalseIfAlreadyBuy();
        _currentItem = null;
        _i_CostOfCurrentPurchasingItem = 0;
    }

    float GetCash()
    {
        if (gm)
        {
            return gm.CheckResourceValue(GameManager.ResourceType.Cash);
        }
        // The same default GameManager starts from when nothing is saved.
        return PlayerPrefs.GetFloat(GameManager.ResourceType.Cash, 1000000000000);
    }
}
