/*
 * Hides a shop item once its purchase flag is saved, and gives its price to the ClothManager. On
 * Start it picks the PlayerPrefs key for TypeOfItem and IDOfItem from the ConstantCloths arrays
 * and deactivates the object if the stored value is 1. SetPriceOfCurrentCloth writes CostOfItem
 * into the manager's field for the item being bought.
 */
using UnityEngine;

public class Clothprice : MonoBehaviour
{
    public ClothManager _clothManager;
    public ClothManager.ClothType TypeOfItem;
    /// <summary>
    /// IDOfItem indexes the ConstantCloths array for TypeOfItem, so it must be 0 to 4 or the lookup
    /// throws.
    /// </summary>
    public int IDOfItem,CostOfItem;


    // Start is called before the first frame update
    void Start()
    {
        SetMeFalseIfAlreadyBuy();
    }

    public void SetMeFalseIfAlreadyBuy()
    {
        // A TypeOfItem outside these four branches leaves the object active.
        if(TypeOfItem == ClothManager.ClothType.Heads)
        {
            // GetInt returns 0 for a missing key, so an unbought item stays visible; Heads with ID
            // 2 reads "pc_head_2".
            if (PlayerPrefs.GetInt(ConstantCloths.PC_HEADS[IDOfItem]) == 1)
            {
                gameObject.SetActive(false);
            }
        }
        else if (TypeOfItem == ClothManager.ClothType.Shirts)
        {
            if (PlayerPrefs.GetInt(ConstantCloths.PC_SHIRT[IDOfItem]) == 1)
            {
                gameObject.SetActive(false);
            }
        }
        else if (TypeOfItem == ClothManager.ClothType.Trouser)
        {
            if (PlayerPrefs.GetInt(ConstantCloths.PC_TROUSER[IDOfItem]) == 1)
            {
                gameObject.SetActive(false);
            }
        }
        else if (TypeOfItem == ClothManager.ClothType.Shoes)
        {
            if (PlayerPrefs.GetInt(ConstantCloths.PC_SHOES[IDOfItem]) == 1)
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void SetPriceOfCurrentCloth()
    {
        // Each call overwrites the manager's field, so the price from the most recent call is the
        // one kept.
        _clothManager._i_CostOfCurrentPurchasingItem = CostOfItem;
    }

}
