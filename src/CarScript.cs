using System.Collections;
using UnityEngine;

/// <summary>
/// The car root's own state, next to its Rigidbody and RCC_CarControllerV3. An AI (traffic) car is
/// driven here through GameLogic: it runs node to node along the traffic nodes' links, slows to a
/// halt while isBraking, and is put back into its pool when it has been out of sight for
/// disableTimer seconds. A player-driven car is driven by RCC (CarEngineRCC); this script then only
/// keeps the flags, the lights, the horn and the car's health.
/// </summary>
public class CarScript : MonoBehaviour, IUpdateable
{
    [Header("==================== References ====================")]
    public Transform _cacheTransform;
    public Rigidbody rg;
    public EnterCar carDoor;
    public GameManager gameManager;
    public GameLogic gl;
    public WheelCollider wheelFL, wheelFR;
    // The front trigger that brakes the car for the player (AICarTrigger).
    public AICarTrigger detectionRange_AI;
    public GameObject ParentWheelColliders;

    [Header("==================== Lights & Sound ====================")]
    public GameObject AllLights;
    public GameObject[] HeadLights;
    public GameObject[] BrakeLights = new GameObject[0];
    public AudioSource HornSound;
    public float hornDuration = 1f;

    [Header("==================== State ====================")]
    public bool isAI;
    public bool isDriving;
    public bool isBraking;
    public bool isEngineOn;
    public bool isDead;
    public int health = 100;
    public int maxHealth = 100;

    [Header("==================== AI Driving ====================")]
    public GameObject waypoint;
    public float aiSpeed = 8f;
    public float aiAcceleration = 4f;
    public float aiBrakeDeceleration = 10f;
    // Within this distance of its waypoint the car heads for one of the node's links.
    public float waypointReachDistance = 3f;
    public float currentSpeed;
    public bool activateTimer;
    public float disableTimer = 5f;

    private GameObject previousWaypoint;

    private void OnEnable()
    {
        if (gl)
        {
            gl.RegisterUpdateObject(this);
        }
    }

    private void OnDisable()
    {
        if (gl)
        {
            gl.DeRegisterUpdateObject(this);
        }
    }

    public virtual void OnUpdate(float dt)
    {
        if (!isAI || isDead)
        {
            return;
        }

        // Armed by AICullOptimized when the car leaves every camera's view; seeing it again
        // disarms it.
        if (activateTimer)
        {
            disableTimer -= dt;
            if (disableTimer <= 0)
            {
                DisableAICar();
                return;
            }
        }

        if (isBraking || !isEngineOn || waypoint == null)
        {
            currentSpeed = Mathf.MoveTowards(currentSpeed, 0f, aiBrakeDeceleration * dt);
        }
        else
        {
            currentSpeed = Mathf.MoveTowards(currentSpeed, aiSpeed, aiAcceleration * dt);
        }

        if (waypoint != null)
        {
            Vector3 target = waypoint.transform.position;
            target.y = _cacheTransform.position.y;
            if ((target - _cacheTransform.position).sqrMagnitude <= waypointReachDistance * waypointReachDistance)
            {
                NextWaypoint();
            }
            else
            {
                _cacheTransform.LookAt(target);
            }
        }

        _cacheTransform.position += _cacheTransform.forward * (currentSpeed * dt);
    }

    /// <summary>
    /// Picks a random link of the reached node, avoiding the node just come from when there is
    /// another choice. A node with no links leaves the car stopping there.
    /// </summary>
    void NextWaypoint()
    {
        Nodes node = waypoint.GetComponent<Nodes>();
        GameObject reached = waypoint;
        if (node == null || node.connect_Nodes.Count == 0)
        {
            waypoint = null;
            return;
        }

        int n = Random.Range(0, node.connect_Nodes.Count);
        if (node.connect_Nodes[n] == previousWaypoint && node.connect_Nodes.Count > 1)
        {
            n = (n + 1) % node.connect_Nodes.Count;
        }
        previousWaypoint = reached;
        waypoint = node.connect_Nodes[n];
    }

    /// <summary>
    /// Puts an out-of-sight traffic car back into its node's pool and frees its traffic slot.
    /// </summary>
    void DisableAICar()
    {
        activateTimer = false;
        disableTimer = 5f;
        currentSpeed = 0;
        waypoint = null;
        previousWaypoint = null;
        gameObject.SetActive(false);

        if (gameManager && gameManager.wm.currentTrafficCars > 0)
        {
            gameManager.wm.currentTrafficCars--;
        }
    }

    public void PlayHorn()
    {
        StartCoroutine("HornStart");
    }

    IEnumerator HornStart()
    {
        if (HornSound)
        {
            HornSound.Play();
            yield return new WaitForSeconds(hornDuration);
            HornSound.Stop();
        }
    }

    public void BrakeLight(bool val)
    {
        for (int i = 0; i < BrakeLights.Length; i++)
        {
            BrakeLights[i].SetActive(val);
        }
    }

    /// <summary>
    /// Hands the car to the player (true) or takes it back (false): RCC drives it only while on.
    /// </summary>
    public void CarEngineRCC(bool val)
    {
        RCC_CarControllerV3 rcc = GetComponent<RCC_CarControllerV3>();
        if (rcc)
        {
            rcc.enabled = val;
            if (val)
            {
                rcc.StartEngine();
            }
        }
        isEngineOn = val;
        isDriving = val;
    }

    public void GetHit(int damage, Transform attacker, bool isGun)
    {
        CarDamageHit(damage);
    }

    public void CarDamageHit(int damage)
    {
        if (isDead)
        {
            return;
        }

        health -= damage;
        if (health <= 0)
        {
            health = 0;
            isDead = true;
        }
    }

    public void RepairCar()
    {
        health = maxHealth;
        isDead = false;
    }
}
