/*
 * Runs a fuel stop for the player's car. Entering the trigger hides the car controls, slows the
 * car and wires the pay, video and decline buttons. Paying cash or choosing video adds an
 * RCC_FuelStation and shows a bar that tracks the tank level, and a full tank closes the panel and
 * may complete the level. Leaving the trigger removes that component, hides the panels, clears the
 * button listeners and unregisters the station from the GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class FuelStation : MonoBehaviour
{
    public float refillSpeed = 1; 

    public GameObject GasParentPanel, GasStationPopUp, fillGasPanel, warningPanel;
    public UnityEngine.UI.Image gasBar;

    private bool isRefilling;
    public Button Yes, No, videoDetuct;
    public GameObject CarControls;

    public float RefillCost;
    public GameManager gm;

    private Collider carCollider;

    public bool isLevelComplete;

    private void Awake()
    {
        // The saved flag turns on the trigger collider and the first child. UnlockGasStationCall
        // only writes the flag, so it takes effect at a later Awake.
        if (PlayerPrefs.GetInt("UnlockGasStation", 0) == 1)
        {
            this.GetComponent<Collider>().enabled = true;
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    public void SetLevelComplete(bool val)
    {
        isLevelComplete = val;
    }

    public void UnlockGasStationCall()
    {
        PlayerPrefs.SetInt("UnlockGasStation", 1);
    }

    void Update()
    {
        if (isRefilling)
        {
            // This is fuel over capacity, so 30 of 60 gives 0.5. Image.fillAmount clamps to 0..1,
            // so a tank above capacity still reads 1.
            gasBar.fillAmount = (1 * ((carCollider.GetComponentInParent<RCC_CarControllerV3>().fuelTank / carCollider.GetComponentInParent<RCC_CarControllerV3>().fuelTankCapacity)));
            // Refilling ends only when the clamped ratio reaches exactly 1.
            if (gasBar.fillAmount == 1)
            {
                isRefilling = false;
                GasParentPanel.SetActive(false);
                CarControls.SetActive(true);

                if (isLevelComplete)
                {
                    gm.LevelComplete_Direct(1);
                }
            }
        }
    }

    private void OnTriggerEnter(Collider col)
    {

        if (col.GetComponentInParent<RCC_CarControllerV3>())
        {
            carCollider = col;
            GasParentPanel.SetActive(true);
            GasStationPopUp.SetActive(true);
            CarControls.SetActive(false);
            // Drag 5 slows the car while the popup is open. Each choice sets it back to 0.05.
            col.GetComponentInParent<Rigidbody>().drag = 5;
            // Each entry adds these listeners and OnTriggerExit removes them all, so one visit
            // holds one set.
            Yes.onClick.AddListener(cashFillTank);
            videoDetuct.onClick.AddListener(VideoFillTank);
            No.onClick.AddListener(DontRefill);

            // Records this station and the car-gas reward type on the GameManager. OnTriggerExit
            // resets both.
            gm.currentFuelStation = this;
            gm.rewardManager.rewardNo = (int)RewardedAdManager.RewardType.IsCarGas;
        }
    }

    public void cashFillTank()
    {
        // SingleOrDefault throws if the inventory holds more than one Cash entry.
        if (gm.playerInventory.Where(x => x.resourceName == GameManager.ResourceType.Cash).SingleOrDefault().resourceValue >= RefillCost)
        {
            this.enabled = true;
            // The added component gets this station's refillSpeed, and OnTriggerExit destroys it
            // again.
            this.gameObject.AddComponent<RCC_FuelStation>();
            this.gameObject.GetComponent<RCC_FuelStation>().refillSpeed = refillSpeed;
            GasStationPopUp.SetActive(false);
            carCollider.gameObject.GetComponentInParent<RCC_CarControllerV3>().StartEngine();
            Time.timeScale = 1;
            isRefilling = true;
            fillGasPanel.SetActive(true);
            gm.UseResource(GameManager.ResourceType.Cash, this.RefillCost);
            carCollider.GetComponentInParent<Rigidbody>().drag = 0.05f;
        }
        else
        {
            warningPanel.SetActive(true);
            // With too little cash, the warning shows for 3 seconds and then the flow falls
            // through to DontRefill.
            StartCoroutine("closeWarning");
        }
    }

    IEnumerator closeWarning()
    {
        yield return new WaitForSeconds(3);
        warningPanel.SetActive(false);
        DontRefill();
    }

    public void VideoFillTank()
    {
        // This follows the same steps as the cash path but deducts nothing.
        this.gameObject.AddComponent<RCC_FuelStation>();
        this.gameObject.GetComponent<RCC_FuelStation>().refillSpeed = refillSpeed;
        GasStationPopUp.SetActive(false);
        carCollider.gameObject.GetComponentInParent<RCC_CarControllerV3>().StartEngine();
        Time.timeScale = 1;
        isRefilling = true;
        this.enabled = true;
        fillGasPanel.SetActive(true);
        carCollider.GetComponentInParent<Rigidbody>().drag = 0.05f;
    }

    

    public void DontRefill()
    {
        GasStationPopUp.SetActive(false);
        CarControls.SetActive(true);
        carCollider.gameObject.GetComponentInParent<RCC_CarControllerV3>().StartEngine();
        // Clears every Rigidbody constraint and restores normal time and drag, so the car can
        // drive off.
        carCollider.GetComponentInParent<Rigidbody>().constraints = RigidbodyConstraints.None;
        Time.timeScale = 1;
        carCollider.GetComponentInParent<Rigidbody>().drag = 0.05f;
    }

    private void OnTriggerExit(Collider obj)
    {
        if (obj.GetComponentInParent<RCC_CarControllerV3>())
        {
            Destroy(this.gameObject.GetComponent<RCC_FuelStation>());
            carCollider.gameObject.GetComponentInParent<RCC_CarControllerV3>().StartEngine();
            GasParentPanel.SetActive(false);
            fillGasPanel.SetActive(false);
            warningPanel.SetActive(false);
            Yes.onClick.RemoveAllListeners();
            videoDetuct.onClick.RemoveAllListeners();
            No.onClick.RemoveAllListeners();

            gm.currentFuelStation = null;
            gm.rewardManager.rewardNo = (int)RewardedAdManager.RewardType.none;
        }
    }
}
