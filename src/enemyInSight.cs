/*
 * Keeps the player's enemiesInSight list in step with the pedestrians inside this trigger. One
 * entering is added once, unless it is isSM_Specific or its AI is dead. It is removed on exit
 * unless isSM_Specific. When isCar is set, a living pedestrian flagged as a prostitute is also
 * called with _cacheTransform.
 */
using System.Collections.Generic;
using UnityEngine;

public class enemyInSight : MonoBehaviour {
    public PlayerScript playerscript;

	VehiclesSpawner vs;
	GameManager gm;
	Nodes n;

	public bool isCar;

	public Transform _cacheTransform;


	// Use this for initialization
	void Start () {
		// This needs an object named "GameManager" whose playerObject has a PlayerScript. Both
		// trigger handlers use playerscript without checking it.
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        playerscript = gm.playerObject.GetComponent<PlayerScript>();

	}

    void OnTriggerEnter(Collider col)
    {
		if (col.GetComponent<OptimizedPedestrians>())
		{
            OptimizedPedestrians op = col.GetComponent<OptimizedPedestrians>();

            if (!playerscript.enemiesInSight.Contains(col.gameObject) && !op.isSM_Specific && !op.eai.isDead)
            {
                playerscript.enemiesInSight.Add(col.gameObject);
            }

			if(isCar)
			{
				if (op.eai.isProstitute && !op.eai.isDead)
				{
                    op.ProstituteCall(_cacheTransform);
				}
			}

		}
			

    }

    void OnTriggerExit(Collider col)
    {
		if (col.GetComponent<OptimizedPedestrians>())
		{
			OptimizedPedestrians op = col.GetComponent<OptimizedPedestrians>();

			if (playerscript.enemiesInSight.Contains(op.gameObject) && !op.isSM_Specific)
			{
				playerscript.enemiesInSight.Remove(op.gameObject);
			}


		}
    }
}
