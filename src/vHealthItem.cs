/*
 * Drives a purchase point in the world. Stepping into its trigger locks the player's movement and
 * opens a panel chosen by Item_Type, and stepping out unlocks movement and hides every panel
 * again. OpenBuyInfoPanel compares the Cash entry of gm.playerInventory with the price and writes
 * buyText. It also sets whether the buy button can be pressed, and registers this item as
 * gm.currentItem when a purchase or reward may follow. Awake enables the collider of ATM, drink
 * and meal points only when their PlayerPrefs unlock flag is 1, and gun shop items can also be
 * picked with the mouse, which aims the shop camera and slides the item forward.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Analytics;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One stat row of a weapon card: a label and a bar whose fill shows value on a 0 to 100 scale.
/// </summary>
[Serializable]
public class Attributes
{
    public string name;
    public float value;

    public Text attributeText;
    public Image barImage;

    public void SetValues()
    {
        attributeText.text = name;
        // Converts the percent to the 0..1 fill range: value 75 gives a fill of 0.75, and value 0
        // gives an empty bar.
        barImage.fillAmount = (1 * value) / 100; // needs to be between 0 & 1
    }
}

public class vHealthItem : MonoBehaviour {

    public float value;

    public ItemType Item_Type;
    public enum ItemType

    {
        Drink_Item,
        LockPick,
        MeleeWeapon,
        ThrowWeapon,
        RangedWeapon,
        ATM_Machine,
        MealHealth,
    }


    public string objectiveName = string.Empty;

    /// <summary>
    /// A serializable non-generic UnityEvent subclass, so its listeners can be wired in the
    /// Inspector.
    /// </summary>
    [System.Serializable]
	public class TriggerEvents : UnityEvent { }

	/// <summary>
	/// Full price. Owned throw and ranged weapons refill for a quarter of it.
	/// </summary>
	public float item_cost;

	public GameObject hud;

	public GameObject buyButton;

	public Image itemImage;

	public Sprite itemSprite;

	public Text buyText;

	[UnityEngine.Header("==================== ATM Rewarded Video UI ====================")]
	public GameObject RewardedPanel_ATM;

	[UnityEngine.Header("==================== Low Health Rewarded Video UI ====================")]
	public GameObject RewardedPanel_Health;
	public Text rewardedText_Health;

    [UnityEngine.Header("==================== Diner Food UI ====================")]
    public GameObject DinerFood_Panel;
    public Image dinerFoodItem_Image;

    [UnityEngine.Header("==================== Gun Shop UI ====================")]
    public MoreWeapons additionalItems;
    public GameObject shopCamera;
    public GameObject backToWeaponsBtn;
    public GameObject wholeShopClose; // whole shop panel

    [UnityEngine.Header("Attributes")]
    public Attributes[] attributes;

    public Image nameOfWeapon;
    public Sprite nameSprite;

    /// <summary>
    /// Index into PlayerScript.PlayerWeapons for the weapon this point sells. The weapon branches
    /// read ownership and ammo from that slot.
    /// </summary>
    public int buyid;
    public bool incrementObjective;


    public GameManager gm;

	[SerializeField]
	public TriggerEvents ThisBought;

	[SerializeField]
	public  TriggerEvents NoOfBought;

	public int noOfBought = 0;

    // Use this for initialization
    void Awake ()
    {
        // Only these three types check an unlock flag. Lock picks and weapons leave their collider
        // untouched here.
        if (Item_Type == ItemType.ATM_Machine)
        {
            if (PlayerPrefs.GetInt("ATMUnlocked", 0) == 1)
            {
                GetComponent<Collider>().enabled = true;
                // When unlocked, the ATM also turns on its third child object, so this depends on
                // the child order in the hierarchy.
                transform.GetChild(2).gameObject.SetActive(true);
            }
        }
        else if (Item_Type == ItemType.Drink_Item)
        {
            if (PlayerPrefs.GetInt("HospitalUnlocked", 0) == 1)
            {
                GetComponent<Collider>().enabled = true;
            }
        }
        else if (Item_Type == ItemType.MealHealth)
        {
            if (PlayerPrefs.GetInt("MealHealthUnlocked", 0) == 1)
            {
                GetComponent<Collider>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Only stores the flag. The collider is enabled from it at the next Awake, or directly through
    /// ActivateItemUse.
    /// </summary>
    public void UnlockedATMs()
    {
        PlayerPrefs.SetInt("ATMUnlocked", 1);
    }

    public void UnlockedHospital()
    {
        PlayerPrefs.SetInt("HospitalUnlocked", 1);
    }

    public void UnlockedMeal()
    {
        PlayerPrefs.SetInt("MealHealthUnlocked", 1);
    }

    void OnTriggerEnter (Collider other)
	{
		// Movement stays locked while the panel is open, and OnTriggerExit releases it.
		if (other.gameObject.tag.Equals ("Player")) {
			gm.LockUnlockPlayerMovement(true);
            OpenBuyInfoPanel ();
		}

	}
    
   void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag.Equals("Player"))
        {
            gm.LockUnlockPlayerMovement(false);

            // The condition names every ItemType member, so each defined type runs this reset.
            if (Item_Type == ItemType.Drink_Item
                || Item_Type == ItemType.LockPick
                || Item_Type == ItemType.MeleeWeapon
                || Item_Type == ItemType.ThrowWeapon
                || Item_Type == ItemType.RangedWeapon
                || Item_Type == ItemType.ATM_Machine
                || Item_Type == ItemType.MealHealth)
            {
                buyButton.SetActive(false);
                itemImage.gameObject.SetActive(false);
                itemImage.sprite = null;
                buyText.text = string.Empty;
                // Clears the item registered by OpenBuyInfoPanel, so it no longer refers to this
                // point after the player leaves.
                gm.currentItem = null; // buying item is null

                // close other panel as well
                RewardedPanel_Health.SetActive(false);
                RewardedPanel_ATM.SetActive(false);
                DinerFood_Panel.SetActive(false);
                dinerFoodItem_Image.sprite = null;

                gm.uicontroller.InGameUI.SetActive(true);

                // This undoes the rewardNo of isEnergy for health or isMoney for the ATM set when
                // the panel opened.
                gm.rewardManager.rewardNo = (int)RewardedAdManager.RewardType.none;
                // Both the number and the type are reset, although OpenBuyInfoPanel only sets
                // rewardNo.
                gm.rewardManager.rewardType = RewardedAdManager.RewardType.none;
            }
        }
    }
	void OpenBuyInfoPanel()
	{
		// Drink and meal points share one flow: pick the panel, then check for full health, then
		// check cash.
		if (Item_Type == ItemType.Drink_Item || Item_Type == ItemType.MealHealth) {

            // Only a MealHealth object named exactly "Juice" gets the paid diner panel. Every
            // other drink or meal object shows the rewarded-video health offer instead.
            if (gameObject.name == "Juice" && Item_Type == ItemType.MealHealth)
            {
                // buy panel 3 availabe panel
                Debug.Log("this makes dinner food panel on");
                DinerFood_Panel.SetActive(true);
                gm.uicontroller.InGameUI.SetActive(false);

                dinerFoodItem_Image.sprite = itemSprite;
                AnalyticsEvent.ScreenVisit("JuiceBuyPanel");
            }
            else
            {
                RewardedPanel_Health.SetActive(true);
                gm.uicontroller.InGameUI.SetActive(false);

                gm.rewardManager.rewardNo = (int)RewardedAdManager.RewardType.isEnergy;

                AnalyticsEvent.AdOffer(true, null, "LowHealthOffer");
            }
            
            // Full health disables the buy button before cash is checked, and currentItem is not
            // set in that case.
            if (gm.player.GetComponent<Invector.vCharacter>().currentHealth == gm.player.GetComponent<Invector.vCharacter>().maxHealth)
                
            {
                
                buyText.text = "Health is full !";
                buyButton.GetComponent<Button> ().interactable = false;

            } else {

                // SingleOrDefault picks the one Cash entry of the inventory. More than one Cash
                // entry would make it throw.
                if (gm.playerInventory.SingleOrDefault(x => x.resourceName == GameManager.ResourceType.Cash).resourceValue < item_cost) {
                    // player can't buy this item

                    if (gameObject.name == "Juice" && Item_Type == ItemType.MealHealth)
                    {
                        buyText.text = "Need " + item_cost + "$ to buy";
                        buyButton.GetComponent<Button> ().interactable = false;
                    }
                    else
                    {
                        // The rewarded-offer path shows the same text whether cash is short or
                        // enough. Only the currentItem assignment below differs between the two
                        // cases.
                        rewardedText_Health.text = "Low Energy ! Watch Rewarded Video to refill Health !";

                    }
                } else {

                    if (gameObject.name == "Juice" && Item_Type == ItemType.MealHealth)
                    {
                        buyText.text = "Buy for " + item_cost + "$";
                        buyButton.GetComponent<Button>().interactable = true;
                    }
                    else
                    {
                        rewardedText_Health.text = "Low Energy ! Watch Rewarded Video to refill Health !";

                    }
                    // Set only when cash covers item_cost, for both the diner path and the
                    // rewarded path.
                    gm.currentItem = this; // buying item is set to this
                }
            }

        } else if (Item_Type == ItemType.ATM_Machine) {

            // show rewarded for getting Money
            RewardedPanel_ATM.SetActive(true);
            gm.uicontroller.InGameUI.SetActive(false);

            // The ATM needs no cash check: it always registers itself and marks the money reward.
            gm.rewardManager.rewardNo = (int)RewardedAdManager.RewardType.isMoney;
            gm.currentItem = this; 

            AnalyticsEvent.AdOffer(true, null, "FreeCashOffer");

		} else if (Item_Type == ItemType.LockPick) {

            buyButton.SetActive(true);

			// Lock picks have no ownership check, only the cash check, so they can be bought
			// again.
			if (gm.playerInventory.SingleOrDefault(x => x.resourceName == GameManager.ResourceType.Cash).resourceValue < item_cost) {
				// player can't buy this item
				buyText.text = "Need " + item_cost + "$ to buy";
				buyButton.GetComponent<Button> ().interactable = false;
			} else {
				buyText.text = "Buy LockPick for " + item_cost + "$";
				buyButton.GetComponent<Button> ().interactable = true;
				gm.currentItem = this; // buying item is set to this
			}

		} else if (Item_Type == ItemType.MeleeWeapon) {
            // melee weapons

            buyButton.SetActive(true);

            // Melee checks ownership first, so an owned weapon shows its message whatever the
            // cash.
            if (gm.playerObject.GetComponent<PlayerScript>().PlayerWeapons[buyid].W_IsAvailable)
            {
                // weapon is already bought
                buyText.text = "Weapon already have";
                buyButton.GetComponent<Button>().interactable = false;
            }
            else
			{
                if (gm.playerInventory.SingleOrDefault(x => x.resourceName == GameManager.ResourceType.Cash).resourceValue < item_cost)
                {
                    // player can't buy this item
                    buyText.text = "Need " + item_cost + "$ to buy";
                    buyButton.GetComponent<Button>().interactable = false;
                }
                else
                {
                    buyText.text = "Buy for " + item_cost + "$";
                    buyButton.GetComponent<Button>().interactable = true;
                    gm.currentItem = this; // buying item is set to this
                }
			}
		} else if (Item_Type == ItemType.ThrowWeapon) {
            // throw weapons

            buyButton.SetActive(true);
            AssignAttributesWeapon();

            // Cash is checked before ownership here, unlike melee, against the price to pay: the
            // refill price for an owned weapon, else item_cost. Too little cash shows "Need ...$ to
            // buy" and the short-of-money panel.
            float price = gm.playerObject.GetComponent<PlayerScript>().PlayerWeapons[buyid].W_IsAvailable ? item_cost / 4 : item_cost;
            // With item_cost 200, an owned weapon costs 50 and an unowned one costs 200. Cash of
            // 40 fails both, while cash of 100 passes only the refill.
            if (gm.playerInventory.SingleOrDefault(x => x.resourceName == GameManager.ResourceType.Cash).resourceValue < price)
            {
                // player can't buy this item
                buyText.text = "Need " + price + "$ to buy";
                buyButton.GetComponent<Button>().interactable = false;
                Debug.Log("pase nh hain throwable weapon k liye");

                // Unlike the other branches, a shortfall here also opens the short-of-money panel.
                gm.uicontroller.ShortOfMoneyPanel.SetActive(true);
            }
            else
            {
                if (gm.playerObject.GetComponent<PlayerScript>().PlayerWeapons[buyid].W_IsAvailable)
                {
                    // weapon is already bought

                    if (gm.playerObject.GetComponent<PlayerScript>().PlayerWeapons[buyid].TW_CurrentAmmo == gm.playerObject.GetComponent<PlayerScript>().PlayerWeapons[buyid].TW_TotalAmmo_MAX) 
                        // current rounds is = max rounds, show the item is already with rounds
                    {
                        buyText.text = "Rounds Full";
                        buyButton.GetComponent<Button>().interactable = false;
                    }
                    else
                    {

                    buyText.text = "Refill for " + (item_cost / 4) + "$";
                    buyButton.GetComponent<Button>().interactable = true; 
                    }
                }
                else
                {
                    // weapon is not bought already
                    buyText.text = "Buy for " + item_cost + "$";
                    buyButton.GetComponent<Button>().interactable = true;
                }
                // Registered even when the rounds are full and the button is disabled.
                gm.currentItem = this; // buying item is set to this
            }
		} else if (Item_Type == ItemType.RangedWeapon) {

            buyButton.SetActive(true);
            AssignAttributesWeapon();

            // Same quarter-price rule as throw weapons.
            float price = gm.playerObject.GetComponent<PlayerScript>().PlayerWeapons[buyid].W_IsAvailable ? item_cost / 4 : item_cost;
            if (gm.playerInventory.SingleOrDefault(x => x.resourceName == GameManager.ResourceType.Cash).resourceValue < price)
            {
                // player can't buy this item
                buyText.text = "Need " + price + "$ to buy";
                buyButton.GetComponent<Button>().interactable = false;
                Debug.Log("pase nh hain ranged weapon k liye");

                gm.uicontroller.ShortOfMoneyPanel.SetActive(true);
            }
            else
            {

                if (gm.playerObject.GetComponent<PlayerScript>().PlayerWeapons[buyid].W_IsAvailable)
                {
                    // weapon is already bought
                    if (gm.playerObject.GetComponent<PlayerScript>().PlayerWeapons[buyid].RW_TotalAmmo == gm.playerObject.GetComponent<PlayerScript>().PlayerWeapons[buyid].RW_TotalAmmo_MAX)
                        // current rounds is = max rounds, show the item is already with rounds
                    {
                        buyText.text = "Rounds Full";
                        buyButton.GetComponent<Button>().interactable = false;
                    }
                    else
                    {

                        buyText.text = "Refill for " + (item_cost / 4) + "$";
                        buyButton.GetComponent<Button>().interactable = true;
                    }
                }
                else
                {
                    // weapon is not bought already
                    buyText.text = "Buy for " + item_cost + "$";
                    buyButton.GetComponent<Button>().interactable = true;
                }
                gm.currentItem = this; // buying item is set to this
            }
		}

	}

    /// <summary>
    /// Fills the weapon card: the item picture, one bar per Attributes entry, and the name image,
    /// which keeps its aspect ratio.
    /// </summary>
    void AssignAttributesWeapon()
    {
        itemImage.gameObject.SetActive(true);
        itemImage.sprite = itemSprite;

        // Each entry needs its Text and Image assigned, since SetValues writes to both.
        for (int i = 0; i < attributes.Length; i++)
        {
            attributes[i].SetValues();
        }

        nameOfWeapon.gameObject.SetActive(true);
        nameOfWeapon.sprite = nameSprite;
        nameOfWeapon.preserveAspect = true;
    }

    /// <summary>
    /// Enables the collider and opens the panel at once, without waiting for the trigger or
    /// checking an unlock flag.
    /// </summary>
    void ActivateItemUse()
    {
        GetComponent<Collider>().enabled = true;

        OpenBuyInfoPanel();
    }

    /// <summary>
    /// Static, so it is shared by every instance. Once one gun is clicked, all ranged and throw
    /// items ignore clicks until something sets it back to true, and this class never does.
    /// </summary>
    public static bool isAllowedToClick = true;

    /// <summary>
    /// OnMouseUp needs a collider on this object, and only ranged and throw items react to it.
    /// </summary>
    void OnMouseUp()
    {
        if (isAllowedToClick)
        {

            if (Item_Type == ItemType.RangedWeapon || Item_Type == ItemType.ThrowWeapon)
            {
                // The camera is pointed at this item before the panel opens and the slide starts.
                shopCamera.GetComponent<CameraMoveShop>().Target = gameObject.transform;
                shopCamera.GetComponent<CameraMoveShop>().LookAtTarget();

                backToWeaponsBtn.SetActive(true);

                OpenBuyInfoPanel();

                // Hides the whole-shop close button while an item is in focus. moveReverse shows
                // it again.
                wholeShopClose.SetActive(false);

                // Started by name, so renaming waitForGunToHover breaks the call without a compile
                // error.
                StartCoroutine("waitForGunToHover");

                isAllowedToClick = false;
            }
        }
    }

    /// <summary>
    /// Delays the forward slide by 0.5 seconds after the click.
    /// </summary>
    IEnumerator waitForGunToHover()
    {
        yield return new WaitForSeconds(0.5f);

        moveForward();
    }

    public void ShowInfo()
    {
        OpenBuyInfoPanel();
    }

    /// <summary>
    /// Plays the item's TweenPosition forward; moveReverse plays the same tween back.
    /// </summary>
    public void moveForward()
    {
        GetComponent<TweenPosition>().PlayForward();
    }

    public void moveReverse()
    {
        // Reverses the slide and restores the close button that OnMouseUp hid, so this call ends
        // the focus on an item.
        GetComponent<TweenPosition>().PlayReverse();
        wholeShopClose.SetActive(true);
    }
}
