// Stand-in for Realistic Car Controller's RCC_FuelStation (no Unity here): fills the tank of each car inside this trigger, refillSpeed per second, up to its capacity.
using UnityEngine;

public class RCC_FuelStation : MonoBehaviour
{
    public float refillSpeed = 1f;

    void OnTriggerStay(Collider col)
    {
        RCC_CarControllerV3 car = col.GetComponentInParent<RCC_CarControllerV3>();
        if (!car)
            return;

        car.fuelTank = Mathf.Min(car.fuelTank + refillSpeed * Time.deltaTime, car.fuelTankCapacity);
    }
}
