/*
 * Runs a repair garage for the player's car. Entering the trigger hides the car controls, holds
 * the car with high drag and wires the video, cash and decline buttons. Paying or choosing video
 * repairs the car at once, opens the garage door and fills a progress bar. When the bar is full
 * the panels close, the door reverses, camera occlusion returns and the level may complete.
 * Leaving the trigger hides the panels, clears the listeners and unregisters the garage from the
 * GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class RepairShop : MonoBehaviour
{
    public GameObject RepairPanel, RewardPanel, repairBarPanel, warningPopUp, carControl;
    public GameManager gm;
    public Button btnWatchVideo, btnCashDetuct, No;
    public Image repairBar;
    private bool isRepairing;
    public float amountOfRepair;
    public TweenScale garageDoor;

    private Collider carCollider;
    public RCC_Camera rcCam;

    public bool isLevelComplete;

    private void Awake()
    {
        // The saved flag turns on the trigger collider and the third child. SetUnlockRepairShop
        // only writes the flag, so it takes effect at a later Awake.
        if (PlayerPrefs.GetInt("UnlockedRepairShop", 0) == 1)
        {
            this.GetComponent<Collider>().enabled = true;
            transform.GetChild(2).gameObject.SetActive(true);
        }
    }

    public void SetLevelComplete(bool val)
    {
        isLevelComplete = val;
    }

    public void SetUnlockRepairShop()
    {
        PlayerPrefs.SetInt("UnlockedRepairShop", 1);
    }

    void Update()
    {
        if (isRepairing)
        {
            // The bar grows a fixed step each frame rather than by time. It takes 1000 frames to
            // fill, which is about 16.7 seconds at 60 fps.
            repairBar.fillAmount += 0.001f;
            if (repairBar.fillAmount >= 1)
            {
                isRepairing = false;
                repairBarPanel.SetActive(false);
                RepairPanel.SetActive(false);
                carControl.SetActive(true);
                garageDoor.enabled = true;
                garageDoor.PlayReverse();
                rcCam.useOcclusion = true;
                // Disabling the component stops Update until a repair choice enables it again.
                this.enabled = false;

                if (isLevelComplete)
                {
                    gm.LevelComplete_Direct(1);
                }
            }
        }
    }

    private void OnTriggerEnter(Collider obj)
    {
        if (obj.gameObject.GetComponentInParent<RCC_CarControllerV3>())
        {
            carCollider = obj;
            RepairPanel.SetActive(true);
            RewardPanel.SetActive(true);
            carControl.SetActive(false);
            // Drag 60 all but stops the car while the panel is open. Each choice sets it back to
            // 0.05.
            obj.gameObject.GetComponentInParent<Rigidbody>().drag = 60;
            // This resets the bar so each visit starts from empty.
            repairBar.fillAmount = 0;
            btnWatchVideo.onClick.AddListener(watchVideoToRepair);
            btnCashDetuct.onClick.AddListener(cashToRepair);
            No.onClick.AddListener(dontRepair);

            gm.currentRepairShop = this;
            gm.rewardManager.rewardNo = (int)RewardedAdManager.RewardType.IsCarRepair;
        }
    }

    public void cashToRepair()
    {
        // SingleOrDefault throws if the inventory holds more than one Cash entry.
        if (gm.playerInventory.Where(x => x.resourceName == GameManager.ResourceType.Cash).SingleOrDefault().resourceValue >= amountOfRepair)
        {
            this.enabled = true;
            isRepairing = true;
            // The car is repaired at once, and the bar only runs out the frame count afterward.
            carCollider.gameObject.GetComponentInParent<CarScript>().RepairCar();
            RewardPanel.SetActive(false);
            repairBarPanel.SetActive(true);
            gm.UseResource(GameManager.ResourceType.Cash, this.amountOfRepair);
            carCollider.gameObject.GetComponentInParent<Rigidbody>().drag = 0.05f;
            garageDoor.enabled = true;
            garageDoor.PlayForward();
            // Occlusion is off while the door is open and comes back on when the bar completes.
            rcCam.useOcclusion = false;
        }
        else
        {
            warningPopUp.SetActive(true);
            // With too little cash, the warning shows for 3 seconds and then the flow falls
            // through to dontRepair.
            StartCoroutine("waitForCloseWarning");
        }
    }

    IEnumerator waitForCloseWarning()
    {
        yield return new WaitForSeconds(3);
        warningPopUp.SetActive(false);
        dontRepair();
    }

    public void watchVideoToRepair()
    {
        this.enabled = true;
        carCollider.gameObject.GetComponentInParent<CarScript>().RepairCar();
        RewardPanel.SetActive(false);
        repairBarPanel.SetActive(true);
        carCollider.gameObject.GetComponentInParent<Rigidbody>().drag = 0.05f;
        isRepairing = true;
        garageDoor.PlayForward();
        rcCam.useOcclusion = false;
    }

    /// <summary>
    /// Declining restores the controls and normal drag. RepairPanel stays open until the car leaves
    /// the trigger.
    /// </summary>
    public void dontRepair()
    {
        RewardPanel.SetActive(false);
        carControl.SetActive(true);
        carCollider.gameObject.GetComponentInParent<Rigidbody>().drag = 0.05f;
        repairBarPanel.SetActive(false);
    }

    private void OnTriggerExit(Collider obj)
    {
        if (obj.gameObject.GetComponentInParent<RCC_CarControllerV3>())
        {
            RepairPanel.SetActive(false);
            RewardPanel.SetActive(false);
            warningPopUp.SetActive(false);
            btnWatchVideo.onClick.RemoveAllListeners();
            btnCashDetuct.onClick.RemoveAllListeners();
            No.onClick.RemoveAllListeners();

            gm.currentRepairShop = null;
            gm.rewardManager.rewardNo = (int)RewardedAdManager.RewardType.none;
        }
    }
}
