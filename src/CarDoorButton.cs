using UnityEngine;
using System.Linq;

public class CarDoorButton : MonoBehaviour
{
    public GameObject currentCar;
    public GameManager gm;

    /// <summary>
    /// true enters the car this button points at; false exits the car GameManager holds as current.
    /// Both run the EnterCar transition (EnterRaft's for a raft) and then turn off sprinting.
    /// </summary>
    public void enterexit(bool val)
    {
        if (val)
        {
            gm.currentCar = currentCar;
            currentCar.transform.parent.GetComponent<AudioSource>().Play();
            // Turning the button off at once stops a second tap from starting a second transition.
            GetComponent<UnityEngine.UI.Button>().interactable = false;
        }

        else if(val == false)
        {
            // On exit, the car comes from GameManager, because the trigger exit clears currentCar
            // once the player is inside.
            currentCar = gm.currentCar;
        }

        if (currentCar.GetComponent<EnterRaft>()) currentCar.GetComponent<EnterRaft>().EnterExitRaft(val);
        else currentCar.GetComponent<EnterCar>().EnterExitCar(val);

        gm.player.GetComponent<Invector.CharacterController.vTopDownController>().canSprint = false;
        gm.player.GetComponent<Invector.CharacterController.vTopDownController>()._boooTaiz = false;
    }

    public void PickCarLock()
    {
        // SingleOrDefault throws if two LockPicks entries exist. If none exists, the default is
        // null and the member access throws. The raft shares the door button but has no lock to pick.
        if(currentCar.GetComponent<EnterCar>() && gm.playerInventory.SingleOrDefault(x => x.resourceName == GameManager.ResourceType.LockPicks).resourceValue > 0)
        {
            gm.UseResource(GameManager.ResourceType.LockPicks, 1);
            currentCar.GetComponent<EnterCar>().isLocked = false;
            currentCar.GetComponent<AudioSource>().Play();
            gm.uicontroller.EnterCarDoor_UI.GetComponent<UnityEngine.UI.Button>().interactable = true;
        }
    }
}
