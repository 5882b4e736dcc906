/*
 * Slows an AI car while a player, or a collider tagged PlayerCar, is inside its trigger. It sets
 * the car's braking flag and raises its Rigidbody drag to 5, then restores drag 0 on exit. Node
 * colliders are marked occupied while they are inside.
 */
using System.Collections;
using UnityEngine;

public class AICarTrigger : MonoBehaviour
{
    public CarScript cs;

    void OnTriggerEnter(Collider col)
    {
        if (col.GetComponent<PlayerScript>() || col.CompareTag("PlayerCar"))
        {
            // The isBraking check stops repeated enters from reapplying the brake, and exit only
            // releases it while the flag is still set.
            if (cs.isAI && cs.isBraking == false)
            {
                cs.isBraking = true;
                cs.rg.drag = 5;
            }
        }
        else if (col.GetComponent<Nodes>())
        {
            col.GetComponent<Nodes>().isOccupied = true;
        }
    }

    public IEnumerator KeepHorn()
    {
        cs.PlayHorn();
        yield return new WaitForSeconds(2f);
    }

    void OnTriggerExit(Collider col)
    {
        if (col.GetComponent<PlayerScript>() || col.CompareTag("PlayerCar"))
        {
            if (cs.isAI && cs.isBraking == true)
            {
                cs.isBraking = false;
                cs.rg.drag = 0;
                StopCoroutine("KeepHorn");
            }
        }
        else if (col.GetComponent<Nodes>())
        {
            col.GetComponent<Nodes>().isOccupied = false;
        }
    }
}
