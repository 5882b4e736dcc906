/*
 * Moves the player between walking and driving one vehicle. Its trigger shows the shared door
 * button and points that button's CarDoorButton at this car; the button is interactable only when
 * the car is unlocked and available. EnterExitCar starts a coroutine that hides or shows UI, runs
 * fade-panel tweens, applies the configured object lists and UnityEvents, and then calls
 * DriveMode. DriveMode swaps cameras, minimap and radar targets, Rigidbody state and GameManager's
 * inCar flag. The coroutine and DriveMode both work on GameManager's player, cameras and UI
 * objects, and DriveMode runs after that direction's lists and events.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class EnterCar : MonoBehaviour
{

    [System.Serializable]
    public class TriggerEvents : UnityEvent { }

    public GameObject PlayerVehicles_Holder;
    public CarScript PlayerVehicleRoot;
    public GameManager gm;
    /// <summary>
    /// When set, the door button is shown but not interactable, and DoorTriggerEnter is not raised;
    /// CarDoorButton.PickCarLock clears it.
    /// </summary>
    public bool isLocked;
    /// <summary>
    /// Consulted only for unlocked cars, where it decides whether the door button can be pressed;
    /// SetVehicleAvailability writes it.
    /// </summary>
    public bool isAvailable;
    public bool showHint;
    public bool DoNotUseFade;
    /// <summary>
    /// DriveMode switches these on when entering and off when exiting.
    /// </summary>
    public GameObject[] carControllers;
    public GameObject[] enabledObjects_Enter;
    public GameObject[] disabledObjects_Enter;
    public GameObject[] enabledObjects_Exit;
    public GameObject[] disabledObjects_Exit;

    [Header("Sitting Parameters")]
    public Transform _playerPosBeforeGettingInCar;
    public GameObject _PlayerWhoSitIn;
    public Animator _AnimatorOfPlayerWhoSitIn;
    public GameObject[] enabledObjects_WhileSitting;
    public GameObject[] disabledObjects_WhileSitting;

    [SerializeField]
    public TriggerEvents EnterCar_Events;
    [SerializeField]
    public TriggerEvents ExitCar_Events;
    [SerializeField]
    public TriggerEvents DoorTriggerEnter;
    [SerializeField]
    public TriggerEvents DoorTriggerExit;

    public void SetVehicleAvailability(bool val)
    {
        isAvailable = val;
    }

    public void OnTriggerEnter(Collider col)
    {
        // Only colliders carrying PlayerScript count; a locked car still shows the button and
        // points it at this car, but the button cannot be pressed.
        if (col.GetComponent<PlayerScript>())
        {
            if (isLocked)
            {
                gm.uicontroller.EnterCarDoor_UI.SetActive(true);
                // The button keeps whichever car's trigger was entered last;
                // CarDoorButton.enterexit(true) reads it to pick the car to enter.
                gm.uicontroller.EnterCarDoor_UI.GetComponent<CarDoorButton>().currentCar = gameObject;
                gm.uicontroller.EnterCarDoor_UI.GetComponent<UnityEngine.UI.Button>().interactable = false;
            }

            else
            {
                if(isAvailable)
                {
                    gm.uicontroller.EnterCarDoor_UI.GetComponent<UnityEngine.UI.Button>().interactable = true;
                }

                else
                {
                    gm.uicontroller.EnterCarDoor_UI.GetComponent<UnityEngine.UI.Button>().interactable = false;
                }

                gm.uicontroller.EnterCarDoor_UI.SetActive(true);
                gm.uicontroller.EnterCarDoor_UI.GetComponent<CarDoorButton>().currentCar = gameObject;
                DoorTriggerEnter.Invoke();
            }
        }
    }
    public void OnTriggerExit(Collider col)
    {
        if (col.GetComponent<PlayerScript>())
        {
            // Hides the button and clears its car whatever the lock state was.
            gm.uicontroller.EnterCarDoor_UI.SetActive(false);
            gm.uicontroller.EnterCarDoor_UI.GetComponent<CarDoorButton>().currentCar = null;
            DoorTriggerExit.Invoke();
        }
    }

    public void EnterExitCar(bool enter)
    {
        // The coroutine is started by name, so this string has to match EnterExit_Car_Transition.
        StartCoroutine("EnterExit_Car_Transition", enter);
    }

    /// <summary>
    /// Both directions first zero the world manager's pedestrian and traffic-car counts, then swap
    /// control between the walking player and the car.
    /// </summary>
    public void DriveMode(CarScript car, bool enter)
    {
        gm.wm.currentPedestrians = 0;
        gm.wm.currentTrafficCars = 0;

        if (enter)
        {
            gm.playerObject.SetActive(false);
            // Parenting the player transform to this car carries it along while its object is
            // inactive.
            gm.player._transform.SetParent(transform);

            // Only the camera that matches the current view type is turned off; the other keeps
            // its state.
            if(gm.viewType != GameManager.ViewType.FPS)
            {
                gm.player_Cam.SetActive(false);
            }
            else if(gm.viewType == GameManager.ViewType.FPS)
            {
                gm.FPS_Cam.SetActive(false);
            }

            
            // The car camera starts aligned with the vehicle root's rotation before RCC_Camera is
            // given that root as its target.
            gm.car_Cam.transform.rotation = PlayerVehicleRoot.transform.rotation;
            gm.car_Cam.GetComponent<RCC_Camera>().SetTarget(PlayerVehicleRoot.gameObject);
            gm.minimapCam.GetComponent<miniCameraScript>().MiniMapTarget = car.transform;
            gm.minimapCam.GetComponent<miniCameraScript>().TD_Cam = car.transform;
            gm.minimapCam.transform.parent = null;
            // The radar helper is parented to the car and zeroed locally so it sits exactly on it;
            // exit does the same under the player.
            gm.radarTransformHelp.parent = car.transform;
            gm.radarTransformHelp.localPosition = Vector3.zero;
            gm.radarTransformHelp.localEulerAngles = Vector3.zero;
            gm.car_Cam.SetActive(true);
            for (int i = 0; i < carControllers.Length; i++)
            {
                carControllers[i].SetActive(true);
            }

            // Entering frees every Rigidbody axis, clears drag and makes the body dynamic; exit
            // freezes all position and rotation axes and makes it kinematic.
            car.rg.constraints = RigidbodyConstraints.None;
            car.rg.drag = 0;
            car.rg.isKinematic = false;

            // An AI traffic car that is taken over stops being AI: its flag and waypoint are
            // cleared, and the front wheels' motor torque and its speed are zeroed.
            if (car.isAI)
            {
                car.enabled = false;
                car.isAI = false;
                car.waypoint = null;

                car.wheelFL.motorTorque = 0;
                car.wheelFR.motorTorque = 0;
                car.currentSpeed = 0;
            }

            // CarScript ends disabled in both branches; the engine is switched through
            // CarEngineRCC instead.
            car.enabled = false;
            car.CarEngineRCC(true);
            gm.inCar = true;
        }

        else
        {
            gm.player._transform.parent = null;
            // Setting y to 0 puts the player at the car's x and z on the ground plane, whatever
            // height the car was at.
            gm.player._transform.position = new Vector3(gm.player._transform.position.x, 0, gm.player._transform.position.z);
            gm.playerObject.SetActive(true);
            gm.minimapCam.transform.parent = null;
            gm.minimapCam.GetComponent<miniCameraScript>().MiniMapTarget = gm.playerObject.transform;
            // The minimap's top-down camera is set to the player camera here and replaced with the
            // FPS camera below when the view is FPS.
            gm.minimapCam.GetComponent<miniCameraScript>().TD_Cam = gm.player_Cam.transform;
            gm.car_Cam.SetActive(false);
            gm.radarTransformHelp.parent = gm.player.transform;
            gm.radarTransformHelp.localPosition = Vector3.zero;
            gm.radarTransformHelp.localEulerAngles = Vector3.zero;
            for (int i = 0; i < carControllers.Length; i++)
            {
                carControllers[i].SetActive(false);
            }

            // Freezing every axis and making the body kinematic leaves the parked car in place.
            car.rg.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
            car.rg.isKinematic = true;

            car.CarEngineRCC(false);

            car.enabled = false;

            if (gm.viewType != GameManager.ViewType.FPS)
            {
                gm.player_Cam.SetActive(true);
            }
            else if (gm.viewType == GameManager.ViewType.FPS)
            {
                gm.FPS_Cam.SetActive(true);
                gm.minimapCam.GetComponent<miniCameraScript>().TD_Cam = gm.FPS_Cam.transform;
            }

            car.isDriving = false;
            gm.inCar = false;
        }
    }

    /// <summary>
    /// Entering unparents the vehicle root, holsters any weapon, and hides the minimap and HUD. It
    /// then fades, or plays the seated animation, applies the enter lists and event, fades again
    /// and calls DriveMode; exit mirrors these steps with the exit lists.
    /// </summary>
    IEnumerator EnterExit_Car_Transition(bool enter)
    {
        if (enter)
        {
            // The vehicle root leaves its holder while driven; exit puts it back under
            // PlayerVehicles_Holder.
            PlayerVehicleRoot.transform.SetParent(null);

            // A weapon index above 0 triggers a weapon reset and a one-second realtime wait, which
            // still elapses when timeScale is 0.
            if (gm.playerObject.GetComponent<PlayerScript>().CurrentEquippedWeapon > 0)
            {
                gm.playerObject.GetComponent<PlayerScript>().ResetPlayerWeaponSystem();
                yield return new WaitForSecondsRealtime(1f);
            }

            gm.minimapCam.SetActive(false);
            gm.uicontroller.InGameUI.SetActive(false);

            // The fade is played here and again just before DriveMode, and the 0.5 s realtime wait
            // lets the first run before any objects change.
            if (!DoNotUseFade)
            {
                gm.uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                yield return new WaitForSecondsRealtime(0.5f);
            }

            if (DoNotUseFade)
            {
                _PlayerWhoSitIn.SetActive(true);
                gm.playerObject.SetActive(false);
                _PlayerWhoSitIn.transform.localPosition = _playerPosBeforeGettingInCar.transform.localPosition;
                _PlayerWhoSitIn.transform.rotation = _playerPosBeforeGettingInCar.transform.rotation;
                _AnimatorOfPlayerWhoSitIn.SetTrigger("EnteringCar");

                // This wait uses scaled time, unlike the realtime waits around it, so it does not
                // advance while timeScale is 0.
                yield return new WaitForSeconds(4);

                gm.uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                yield return new WaitForSecondsRealtime(0.5f);
                _PlayerWhoSitIn.SetActive(false);

                // The null checks let the sitting lists be left unassigned.
                if(enabledObjects_WhileSitting != null)
                {
                    for (int i = 0; i < enabledObjects_WhileSitting.Length; i++)
                    {
                        enabledObjects_WhileSitting[i].SetActive(true);
                    }
                }
                
                if(disabledObjects_WhileSitting != null)
                {
                    for (int i = 0; i < disabledObjects_WhileSitting.Length; i++)
                    {
                        disabledObjects_WhileSitting[i].SetActive(false);
                    }
                }
                gm.uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            }

            gm.uicontroller.vehicleControls.SetActive(true);

            gm.minimapCam.SetActive(true);

            // Objects that have an EasyTween are animated rather than toggled, leaving the tween
            // to show or hide them; all others are set active directly.
            foreach (GameObject x in enabledObjects_Enter)
            {
                if (x.GetComponent<EasyTween>() != null)
                {
                    x.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                }
                else
                {
                    x.SetActive(true);
                }
            }

            foreach (GameObject x in disabledObjects_Enter)
            {
                if (x.GetComponent<EasyTween>() != null)
                {
                    x.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                }
                else
                {
                    x.SetActive(false);
                }
            }

            EnterCar_Events.Invoke();

            if (!DoNotUseFade)
            {
                gm.uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            }

            

            // DriveMode runs only after the enter lists and EnterCar_Events, so it applies its
            // camera and player changes last.
            DriveMode(PlayerVehicleRoot, true);
            if (!DoNotUseFade)
            {
                yield return new WaitForSecondsRealtime(0.5f);
            }
            // The radio starts only after the final wait, once driving mode is active.
            gm.wm.PlayRadioSong();
        }

        else
        {
            // The vehicle goes back under its holder before any UI changes.
            PlayerVehicleRoot.transform.SetParent(PlayerVehicles_Holder.transform);
            gm.uicontroller.vehicleControls.SetActive(false);
            gm.minimapCam.SetActive(false);

            if (!DoNotUseFade)
            {
                gm.uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                yield return new WaitForSecondsRealtime(0.5f);
            }
            
            gm.minimapCam.SetActive(true);

            gm.uicontroller.InGameUI.SetActive(true);

            foreach (GameObject x in enabledObjects_Exit)
            {
                if(x.GetComponent<EasyTween>() != null)
                {
                    x.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                }
                else
                {
                    x.SetActive(true);
                }
            }

            foreach (GameObject x in disabledObjects_Exit)
            {
                if (x.GetComponent<EasyTween>() != null)
                {
                    x.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                }
                else
                {
                    x.SetActive(false);
                }
            }

            ExitCar_Events.Invoke();

            if (!DoNotUseFade)
            {
                gm.uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            }
            
            // DriveMode(false) re-enables the player, cameras and radar only after the exit lists
            // and ExitCar_Events have run.
            DriveMode(PlayerVehicleRoot, false);
            if (!DoNotUseFade)
            {
                yield return new WaitForSecondsRealtime(0.5f);
            }
            // The radio is stopped and background music resumed only after the last wait.
            gm.wm.RadioSource.Stop();
            gm.wm.BG_Music.Play();
        }
    }
}
