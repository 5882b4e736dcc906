/*
 * Holds world-wide spawn caps and live counts for pedestrians, police and traffic cars, and places
 * pooled objects that nodes supply. Nodes call ShootAlternate or ShootV. These ask the node for a
 * random pool entry, wire manager references into it, set its position and activate it, and raise
 * counters that OptimizedPedestrians lowers on despawn. OnEnable lowers the caps on devices with
 * little RAM. The class also runs crowd panic with a timed cool-down and switches between radio
 * and background music.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class WorldManager : MonoBehaviour {

    public enum PedsStatus
    {
        Normal,
        Panic
    }

    public enum GenerationMethod
    {
        Vision,
        Trigger
    }

    public bool isPedsOn;
    public bool isVehiclesOn;
    public InGameTimeManager timemanager;
    public PedsStatus pedsStatus;
    public float panicDuration;
    public GenerationMethod GenerateMethod = GenerationMethod.Trigger;

    /// <summary>
    /// Caps are compared with &lt;, so a cap of 0 blocks all spawns of that kind.
    /// </summary>
    public int maxTrafficCars;
    public int currentTrafficCars;

    public int maxPedestrians;
    public int currentPedestrians;

    public int MaxPoliceNPCSpawn;
    public int currentPoliceNPC;
    public FelonySystem fs;

    public ProstituteSystem prostituteManager;

    public GameManager gm;
    public GameLogic gl;
    public GameObject VehiclesHolder;
	
    [Header("==================== Sound SFX ====================")]
    public AudioSource CrowdPanic;
    public AudioClip[] radioSongs;
    public AudioSource RadioSource;
    public AudioSource BG_Music;
    public AudioSource ShopingAmbiance;
    int currentRadioSong;

    bool _b_playCarMusic = true;


   public    PlayerScript ps;



    [Header("==================== LowEndDevices ====================")]
    public int low_maxPedestrians;
    public int mid_maxPedestrians;
    public int low_maxTrafficCars;
    public int mid_maxTrafficCars;


    void OnEnable()
    {
        // systemMemorySize is in megabytes. The low tier is checked first, so a device under both
        // thresholds gets the low caps; devices above the mid threshold keep the inspector values.
        if (SystemInfo.systemMemorySize <= ConstantCloths.RamForLowEnd)
        {
            maxTrafficCars = low_maxTrafficCars;
            maxPedestrians = low_maxPedestrians;
        }
        else if (SystemInfo.systemMemorySize <= ConstantCloths.RamForMidEnd)
        {
            maxTrafficCars = mid_maxTrafficCars;
            maxPedestrians = mid_maxPedestrians;
        }
    }

    public IEnumerator PanicCoolDown()
    {
        // Waits in scaled time, so a pause with timeScale 0 holds the panic.
        yield return new WaitForSeconds(panicDuration);
        pedsStatus = PedsStatus.Normal;
        CrowdPanic.Stop ();
    }	

    public void OnOffCarMusic()
    {
        // Starts true, so the first call switches to background music and stops the radio.
        _b_playCarMusic = !_b_playCarMusic;

        if (_b_playCarMusic)
        {
            PlayRadioSong();
            BG_Music.Stop();
        }
        else
        {
            BG_Music.Play();
            RadioSource.Stop();
        }
    }

    public void PlayRadioSong ()
    {
        BG_Music.Stop();
       
        // PlayOneShot layers clips rather than replacing them; the radio's Stop ends all of them.
        RadioSource.PlayOneShot(radioSongs[Random.Range(0, radioSongs.Length)]);
    }

    /// <summary>
    /// Panic is applied again even if a panic is already running; only the status enum is set (and the
    /// cool-down started) once.
    /// </summary>
    public void StartPanic()
    {
        if(pedsStatus == PedsStatus.Normal)
        {
            pedsStatus = PedsStatus.Panic;
            StartCoroutine(PanicCoolDown());
        }

        EnemyAI_Alternate Target;
        // Every enemiesInSight entry must carry EnemyAI_Alternate. Only active ones within 15
        // units react: civilians start the PanicByShooting coroutine by name, and police detect
        // the player.
        for(int i =0 ;  i < ps.enemiesInSight.Count; i ++)
        {
            Target = ps.enemiesInSight[i].GetComponent<EnemyAI_Alternate>();
            if(Vector3.Distance(Target.transform.position , ps.transform.position ) < 15f)
            {
                if(Target.gameObject.activeInHierarchy )
                {
                    if (Target.NPCType != EnemyAI_Alternate.NpcType.Police )
                    {
                        Target.StartCoroutine("PanicByShooting");
                    }
                    else
                    {
                        ps.enemiesInSight[i].GetComponent<EnemyAI_Alternate>().PlayerDetected();
                    }
                }
               
            }
        }
    }    

    public void ShootAlternate(Nodes node)
    {
        // Only the pedestrian cap is checked here; GetPooledNPC applies the police cap. A null
        // result counts nothing.
        if (currentPedestrians < maxPedestrians)
        {
            OptimizedPedestrians np = node.GetPooledNPC();

            if (np != null)
            {
                np._cacheTransform.position = node._cacheTransform.position;

                np.ParentNode = node.gameObject;
                // References are set before EnablePedestrianVision activates the object, because
                // activation runs OnEnable, which registers with gl.
                np.wm = this;
                np.gl = gl;
                np.eai.gameManager = gm;
                if (!node.isStaticSpawn)
                {
                    np.eai.NPCState = EnemyAI_Alternate.NPC_STATE.Patrolling;
                }
                else if (node.isStaticSpawn)
                {
                    // A static spawn stays in place: zero speed, the node's rotation and a
                    // kinematic rigidbody.
                    np.currentSpeed = 0f;
                    np._cacheTransform.rotation = node._cacheTransform.rotation;
                    np.eai.cacheRigibody.isKinematic = true;

                    if (np.eai.isProstitute)
                    {
                        if (node.GetComponent <MyDropPoints>() )
                        {
                            node.GetComponent<MyDropPoints>().SenfMyDropPoints();
                        }
                    }
                }
                np.EnablePedestrianVision();

                if (np.eai.NPCType == EnemyAI_Alternate.NpcType.Police)
                {
                    currentPoliceNPC++;
                }
                // Counted only after a successful spawn, matching the decrements on despawn.
                currentPedestrians++;
            }
        }
    }
	
	public void MallAmbiance (bool _onoff )
	{
		if(_onoff)
		{
			ShopingAmbiance.Play();
		}
		else if(!_onoff)
		{
			ShopingAmbiance.Stop();
		}
		
		
		
	}

    /// <summary>
    /// isTraffic true means a moving traffic car, and false means a parked car.
    /// </summary>
    public void ShootV(GameObject node, bool isTraffic)
    {
        // The node must carry Nodes, or this throws.
        Nodes toPool = node.GetComponent<Nodes>();
        CarScript V = toPool.Request_PooledVehicle();

      if ( V != null )
        {
            V.gameManager = gm;
            V.gl = gl;
            V.carDoor.gm = gm;
            V.carDoor.PlayerVehicles_Holder = VehiclesHolder;
            V.transform.position = node.transform.position;
            V.transform.rotation = node.transform.rotation;

            if (!isTraffic)
            {
                // A parked car marks the node occupied, which stops Nodes from placing another car
                // there.
                toPool.isOccupied = true;
                toPool.OccupiedBy = V.gameObject;
            }
            else
            {
                V.rg.constraints = RigidbodyConstraints.None;
                V.rg.isKinematic = false;
                V.isAI = true;
                // The car starts toward the node's first neighbour.
                V.waypoint = toPool.connect_Nodes[0].gameObject;
                V.isBraking = false;
                V.rg.drag = 0;
                V.detectionRange_AI.gameObject.SetActive(true);
                V.AllLights.SetActive(true);
                V.HeadLights[0].SetActive(true);
                V.HeadLights[1].SetActive(true);
                V.enabled = true;
                V.isEngineOn = true;
                toPool.isOccupied = true;
                // Only traffic cars count toward maxTrafficCars; parked cars are uncapped.
                currentTrafficCars++;
                V.ParentWheelColliders.SetActive(true);
            }

            // Activated last, after every setting is in place.
            V.gameObject.SetActive(true);
        }
    }
}
