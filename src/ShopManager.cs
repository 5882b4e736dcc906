/*
 * Runs a shop the player can walk into: entering its trigger with an activator tag shows the brief
 * and main panels with text for the shop's type and fires the enter events, and leaving hides
 * them. OpenShop and CloseShop swap between the game cameras and the shop camera behind a fade,
 * with a 0.5 second real-time wait between the two halves of the fade. Unlock state is stored in
 * PlayerPrefs under the object's name and applied in Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {

    ///=========================READ ME=================================
    /// ShopManager is the main script to trigger when player enters a trigger
    /// to activate the shop canvas and shift to shop camera
    /// It also triggers an event on Trigger Enter which will be used in the scenarios where
    /// player has to acquire a weapon to trigger next day


    public ShopType shopType;
    public enum ShopType { Weapon,Apparel,CarRepair}
    public GameObject ShopItems;
    public GameObject shopDoor;
    public bool isUnlocked;
    public GameObject ShopMainPanel;
    public GameObject ShopBriefPanel;
    public Text shopBriefText;
    public Camera ShopCamera;
    public List<string> activatorTags;
    public string weaponBriefText;
    public string costumeBriefText;
    public string carRepairText;

    /// <summary>
    /// A serializable UnityEvent subclass so the events below can be wired in the Inspector.
    /// </summary>
    [Serializable]
    public class TriggerEvents : UnityEvent { }

    [SerializeField]
    public TriggerEvents TriggerEnter_Events;

    [SerializeField]
    public TriggerEvents TriggerExit_Events;

    [SerializeField]
    public TriggerEvents WhileBuy;

    [SerializeField]
    public TriggerEvents BuyDone;

    [SerializeField]
    public TriggerEvents ClosingShop;

    public GameObject _go_dragghint;
    public GameObject _go_money;
    public Text _txt_money;

    public GameManager gm;
    public UIController uic;
    public GameObject MoreGameObject;
    public Button backButton;

    // Use this for initialization
    void Start () {

        // The shop is unlocked only when a key named after this object holds 1; otherwise collider
        // and first child keep their scene state.
        if (PlayerPrefs.GetInt(this.name.ToString(), 0) == 1)
        {
            isUnlocked = true;
            GetComponent<BoxCollider>().enabled = true;
            this.transform.GetChild(0).gameObject.SetActive(true);
        }
	}

    public void UnlockShop()
    {
        // Only the stored flag is written; the collider and child are turned on by Start on a
        // later load.
        PlayerPrefs.SetInt(this.name.ToString(), 1);
    }

    void OnTriggerEnter(Collider col)
    {
        if (activatorTags.Contains(col.gameObject.tag))
        {
            ShopBriefPanel.SetActive(true);
            ShopMainPanel.SetActive(true);
            if (shopType == ShopType.Weapon)
            {
                shopBriefText.text = weaponBriefText;
            }
            else if (shopType == ShopType.Apparel)
            {
                shopBriefText.text = costumeBriefText;
            }
            else if (shopType == ShopType.CarRepair)
            {
                shopBriefText.text = carRepairText;
            }
            // The enter events fire after the panels and text are set.
            TriggerEnter_Events.Invoke();
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (activatorTags.Contains(col.gameObject.tag))
        {
            ShopBriefPanel.SetActive(false);
            ShopMainPanel.SetActive(false);
            shopBriefText.text = null;
                TriggerExit_Events.Invoke();
        }
    }

    public void OpenShop()
    {
        // Car repair shops never open the shop view through this call.
        if(shopType != ShopType.CarRepair)
        {
            StartCoroutine("OpenShopTransition");
        }
       
    }

    public void setBackButton()
    {
        // Requires MoreGameObject to carry a MoreWeapons component.
        MoreGameObject.GetComponent<MoreWeapons>().BackToWeapons();
        backButton.gameObject.SetActive (false);
    }

    public IEnumerator OpenShopTransition()
    {
        
        if (MoreGameObject)
        {
            // The listener is removed before it is added, so repeat opens keep one.
            backButton.onClick.RemoveListener(setBackButton);
            backButton.onClick.AddListener(setBackButton);        }
        
        // OpenCloseObjectAnimation is called once before and once after the swap, so the fade
        // covers the camera change.
        uic.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        // Real-time wait, so the transition still finishes with time scale set to 0.
        yield return new WaitForSecondsRealtime(0.5f);
        // The player's weapon system is reset before the controls are hidden and the game cameras
        // turned off.
        gm.player.ResetPlayerWeaponSystem();
        uic.controls.SetActive(false);
        ShopBriefPanel.SetActive (false);
        gm.player_Cam.SetActive(false);
        gm.FPS_Cam.SetActive(false);
        ShopCamera.gameObject.SetActive(true);
        WhileBuy.Invoke();
        ShowAndUpdateTotalMoneyYouHave();
        uic.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();



    } 

    public void CloseShop()
    {
        StartCoroutine("CloseShopTransition");
    }

    public IEnumerator CloseShopTransition()
    {
        uic.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSecondsRealtime(0.5f);
        uic.controls.SetActive(true);
        uic.InGameUI.SetActive(true);
        ShopBriefPanel.SetActive(false);
        // Only the third-person camera is switched back on; the FPS camera switched off on opening
        // stays off.
        gm.player_Cam.SetActive(true);
        gm.LockUnlockPlayerMovement(false);
        ShopCamera.gameObject.SetActive(false);
        ClosingShop.Invoke();
        // The selected shop item is cleared once the shop closes.
        gm.currentItem = null;
        uic.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

    void ShowHintsIfUserIsNew()
    {
        // Uses the same key as the unlock flag, so the drag hint shows only while this shop is
        // still locked.
        if (PlayerPrefs.GetInt(this.name.ToString()) == 0)
        {
            _go_dragghint.SetActive(true);

            if (_go_dragghint.GetComponent<EasyTween>())
            {
                _go_dragghint.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            }
        }
        
       
    }

    public void ShowAndUpdateTotalMoneyYouHave()
    {
        // SingleOrDefault expects at most one Cash entry in playerInventory and throws if there
        // are more.
        _txt_money.text = "$" + gm.playerInventory.SingleOrDefault(x => x.resourceName == GameManager.ResourceType.Cash).resourceValue.ToString();
    }
}
