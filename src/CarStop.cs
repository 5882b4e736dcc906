/*
 * Shows the car door button while a PlayerCar-tagged collider is inside this trigger, and hides it
 * once that collider leaves.
 */
using UnityEngine;

public class CarStop : MonoBehaviour
{
    public GameObject carDoorButton;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("PlayerCar"))
        {
            carDoorButton.SetActive(true);
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("PlayerCar"))
        {
            carDoorButton.SetActive(false);
        }
    }
}
