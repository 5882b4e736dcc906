/*
 * Walks a NavMesh character along the waypoint array. Whenever the agent is within stopping
 * distance, the AI control's target moves to the next waypoint. In repeat mode it wraps from the
 * last waypoint back to 0. Otherwise it halts at the end, or, if allowStop is set, heads to
 * stopWaypoint and disables itself. After each step triggerHit blocks further steps for 2 seconds,
 * so one arrival advances the index once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine.AI;

public class RunCirclesNavMesh : MonoBehaviour {
   



    public bool destroy;
    public float speed;
    public bool allowStop;
    public bool repeatWaypoints = true;

    public GameObject[] waypoint;

    public int previousWaypoint, currentWaypoint, stopWaypoint;
    public bool triggerHit;

    public NavMeshAgent nma;
    public AICharacterControl aicc;
	[HideInInspector]public float nmaStoppingDistance;

    void Start ()
    {
        destroy = false;
        previousWaypoint = 0;
        currentWaypoint = 0;
		nma.speed = speed;
		aicc.target = waypoint[currentWaypoint].transform;
    }

	public void isStop(bool allow)
	{
		allowStop = allow;
	}

	public void SetStopPoint(int no)
	{
		stopWaypoint = no;
	}

	void OnEnable()
	{
		previousWaypoint = 0;
		currentWaypoint = 0;
		nma.speed = speed;
		// The stopping distance in use before enabling is saved here before the loop forces it to
		// 1.
		nmaStoppingDistance = nma.stoppingDistance;
		nma.stoppingDistance = 1;
		aicc.target = waypoint[currentWaypoint].transform;
	}

    void FixedUpdate()
    {
		if(nma.remainingDistance <= nma.stoppingDistance)
		{
			if(repeatWaypoints == true)
			{
				if(!triggerHit)
				{


					triggerHit = true;
					// With 3 waypoints the index runs 0, 1, 2 and then wraps to 0, with
					// previousWaypoint set to 2.
					if(currentWaypoint < waypoint.Length -1)
					{
						previousWaypoint = currentWaypoint;
						currentWaypoint ++;

					}
					else
					{
						if(destroy)
						{
							// Destroy takes effect at the end of the frame, so the wrap and
							// retarget below still run.
							Destroy(this.gameObject);
						}

						previousWaypoint = waypoint.Length-1;
						currentWaypoint = 0;
					}

					aicc.target = waypoint[currentWaypoint].transform;
					StartCoroutine(ResetTriggerHit());
				}

			}
			else
			{
				if(!triggerHit)
				{
					triggerHit = true;
	                if (currentWaypoint < waypoint.Length - 1)
	                {
						if(allowStop == false)
						{
							previousWaypoint = currentWaypoint;
							currentWaypoint++;
							aicc.target = waypoint[currentWaypoint].transform;
							StartCoroutine(ResetTriggerHit());
						}
						else if(allowStop == true)
						{
							previousWaypoint = currentWaypoint;
							// Only the target changes and currentWaypoint stays put. Disabling the
							// script stops further advancing.
							aicc.target = waypoint[stopWaypoint].transform;
							StartCoroutine(ResetTriggerHit());
							this.enabled = false;
						}
	 
	                }
	                else
	                {
	                    if(destroy)
	                    {
	                        Destroy(this.gameObject);
	                    }
							
	                    aicc.target = null;
	                    StartCoroutine(ResetTriggerHit());
	                    this.enabled = false;
	                    // Making the body kinematic after the final waypoint keeps physics from
	                    // moving it.
	                    gameObject.GetComponent<Rigidbody>().isKinematic = true;

	                }
				}
			}
		}
    }



    IEnumerator ResetTriggerHit()
    {
        yield return new WaitForSeconds(2);
        triggerHit = false;
    }
}
