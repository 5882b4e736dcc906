/*
 * Runs the passenger ride. A talk panel offers the ride, the chosen NPC gets in, a randomly chosen
 * drop area is shown and a countdown starts. DropTheRider runs a coroutine that fades the screen,
 * pays, counts the ride, stops the timer, shows the NPC leaving through a temporary camera, and
 * then returns control to the car. currentProstituteNPC is the shared state each step reads. It is
 * cleared at the end of a ride and whenever the talk panel closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Events;
using UnityEngine.UI;

public class ProstituteSystem : MonoBehaviour
{
    [SerializeField]
    public TriggerEvents OnPasengerSit = new TriggerEvents ();
    [SerializeField]
    public TriggerEvents OnPassengerDrop = new TriggerEvents ();

    [Header ("==================== Prostitute System ====================")]
    public OptimizedPedestrians currentProstituteNPC;
    public GameObject PimpTalkPanel;
    public GameObject DropPanel;
    public GameObject ExitCarButton;
    /// <summary>
    /// Replaced as a whole by AssigningDropAreas; PasengerDropArea is one entry picked from it.
    /// </summary>
    public GameObject[] DropAreas;
    public GameObject PasengerDropArea;
    public GameManager gm;
    public int NoOfRides;
    public bool LevelCompleteOnDrop;
    public bool RideHaveMoney;
    public float AmountToDropThisPasanger;

    public Text _Txt_TimerPassenger;
    /// <summary>
    /// Seconds elapsed since the passenger sat in; StartPasengerTimer resets it to zero.
    /// </summary>
    int _i_timerofpassenger;
    public bool _b_LevelFailIfOutOfTime;
    public int TimeToDrop;

    public GameObject ProstCamera;
    int dropAreaIndex;


    /// <summary>
    /// Opening the panel hides the vehicle controls; closing it restores them and forgets the
    /// offered NPC.
    /// </summary>
    public void PimpPanel (bool val)
    {
        PimpTalkPanel.SetActive (val);
        gm.uicontroller.vehicleControls.SetActive(!val);
        if(!val)currentProstituteNPC = null;
    }

    void Start ()
    {
        _Txt_TimerPassenger.gameObject.SetActive (false);
        ProstCamera.gameObject.SetActive (false);
    }


    //Must call this fn once playrer earned some target list
    public void AssigningDropAreas(GameObject[] arry)
    {
        DropAreas = arry;
        // Random.Range with ints excludes the max, so dropAreaIndex is a valid index; an empty array makes
        // the following line throw.
        dropAreaIndex = Random.Range(0, DropAreas.Length);
        PasengerDropArea = DropAreas[dropAreaIndex];
    }

    //Dependent on Timer Level Design ke hissab se lagana hai true or false
    public void isRideMoney (bool val)
    {
        RideHaveMoney = val;
    }

    public void isLevelCompleteRide(bool val)
    {
        LevelCompleteOnDrop = val;
    }

    public void isLevelFailOnNotMeetTheTime (bool val)
    {
        _b_LevelFailIfOutOfTime = val;
    }

    //Activate Pick the rider button
    public void PickTheRider ()
    {

        // Requires currentProstituteNPC to be set, or this line throws.
        currentProstituteNPC.SittingInACar();
        currentProstituteNPC.isSomeOneWantsMeToSitIn = true;
        PimpTalkPanel.SetActive (false);

        AnalyticsEvent.Custom("PimpRide_Started");
    }

    /// <summary>
    /// AssigningDropAreas must have chosen PasengerDropArea before this runs, or activating it
    /// throws. The exit button stays hidden while the passenger rides.
    /// </summary>
    public void OnSittingInsideEvents ()
    {
        OnPasengerSit.Invoke ();
        PasengerDropArea.SetActive (true);
        StartPasengerTimer ();
        ExitCarButton.SetActive(false);
    }


    //Activate drop the rider button
    public void DropTheRider ()
    {
        StartCoroutine ("DroppingPassenger");
    }

    IEnumerator DroppingPassenger ()
    {
        // The fade covers the one-second wait before the panels, drop area and controls change.
        gm.uicontroller.FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
        yield return new WaitForSeconds (1f);
        DropPanel.SetActive (false);
        ExitCarButton.SetActive (true);
        PasengerDropArea.SetActive (false);
        gm.PauseGame (1);

        gm.CurrentCarDreaggFinish ();

        gm.uicontroller.vehicleControls.SetActive (false);
        // Detaches the NPC from the car before re-enabling it, so it appears in the world on its
        // own.
        currentProstituteNPC.gameObject.transform.parent = null;
        currentProstituteNPC.gameObject.SetActive(true);

        // Cash is added only when isRideMoney has marked the ride as paid.
        if (RideHaveMoney)gm.AddResource (GameManager.ResourceType.Cash, AmountToDropThisPasanger);

        NoOfRides++;
        if (LevelCompleteOnDrop)gm.LevelComplete_Direct (1);

        // This works because PasengerTimeCo was started by name; without it the countdown keeps
        // running after the drop.
        StopCoroutine ("PasengerTimeCo");
        _Txt_TimerPassenger.gameObject.SetActive (false);


        // Parents the camera to the current car, 3 units up and 6 behind, and aims it at the NPC
        // for the three-second drop view.
        ProstCamera.transform.parent = gm.currentCar.transform;
        ProstCamera.transform.localPosition = new Vector3 (0, 3, -6);
        ProstCamera.transform.localEulerAngles = new Vector3 (25, 0, 0);
        ProstCamera.transform.LookAt (currentProstituteNPC.transform);
        gm.car_Cam.SetActive (false);
        ProstCamera.gameObject.SetActive (true);

        OnPassengerDrop.Invoke ();

        gm.uicontroller.FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
        yield return new WaitForSeconds (3f);
        gm.uicontroller.FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
        yield return new WaitForSeconds (1f);

        gm.car_Cam.SetActive (true);
        ProstCamera.gameObject.SetActive (false);
        
        // The NPC is hidden and cleared after the drop view, so the next ride needs a new one.
        currentProstituteNPC.gameObject.SetActive (false);
        currentProstituteNPC = null;

        gm.uicontroller.vehicleControls.SetActive (true);
        AnalyticsEvent.Custom("PimpRide_Completed");
        gm.uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

    //Start timer for the same
    public void StartPasengerTimer ()
    {
        _i_timerofpassenger = 0;
        _Txt_TimerPassenger.gameObject.SetActive (true);
        StartCoroutine("PasengerTimeCo");
    }

    /// <summary>
    /// Loops until DroppingPassenger stops it by name. With TimeToDrop set to 90, after 30 ticks
    /// the text reads "Time Left : 00:01:00".
    /// </summary>
    IEnumerator PasengerTimeCo ()
    {
        while (true)
        {
            yield return new WaitForSeconds (1f);

            _i_timerofpassenger++;
            System.TimeSpan timeSpan = System.TimeSpan.FromSeconds (TimeToDrop - _i_timerofpassenger);
            string timeText = string.Format ("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            _Txt_TimerPassenger.text = "Time Left : " + timeText;

        // The level fails only when the fail flag is set; otherwise the timer keeps counting.
        if (_b_LevelFailIfOutOfTime && _i_timerofpassenger >= TimeToDrop )
            {
                gm.LevelFailed_Direct(2);
                AnalyticsEvent.Custom("PimpRide_OutOfTime_Failed");
            }
        }
    }

    /// <summary>
    /// A concrete serializable UnityEvent, so the ride events can be wired up in the inspector.
    /// </summary>
    [System.Serializable]
    public class TriggerEvents : UnityEvent
    { }
}
