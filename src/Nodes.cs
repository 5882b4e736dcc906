/*
 * Marks a world point that spawns pooled pedestrians, police, parked cars or traffic cars when a
 * target comes near, and links to neighbouring nodes that walkers and traffic follow. At startup
 * it builds its NPC and vehicle pools once. While the node is enabled, GameLogic calls OnUpdate,
 * which measures squared distance to distanceTarget and asks WorldManager to place one object
 * through ShootAlternate or ShootV. WorldManager then calls back into GetPooledNPC or
 * Request_PooledVehicle to take a random pool entry. The spawnDone latch allows at most one
 * attempt per approach. Spawn runs the same checks without the distance test.
 */
using System.Collections.Generic;
using UnityEngine;

public class Nodes : MonoBehaviour , IUpdateable
{

    [Header("==================== Node Type & Connection ====================")]
    public NodeType nodeType;
    /// <summary>
    /// WorldManager.ShootV takes element 0 as a traffic car's first waypoint, so Traffic nodes need
    /// at least one entry here.
    /// </summary>
    public List<GameObject> connect_Nodes = new List<GameObject>();



   [Header("==================== If Spawn through Distance ( Not Trigger ) ====================")]
    public Transform _cacheTransform;
    public Transform distanceTarget;
    public int maxdistance;
    float distance;
    /// <summary>
    /// Latch set after a spawn attempt and cleared when the target leaves range, so the node does
    /// not respawn every frame while the target stays near.
    /// </summary>
    public bool spawnDone;
    public GameLogic gl;

    
    
    [Header("==================== NPC Nodes Settings ====================")]
    public EnemyAI_Alternate[] NPCToPool;
    public int noOfSpawns;
    /// <summary>
    /// The array must be sized in advance: InstantiateObjects fills each slot and GetPooledNPC
    /// picks among them, so its length is the pool size.
    /// </summary>
    public EnemyAI_Alternate[] pooledObjects;
    /// <summary>
    /// Static-spawn NPCs stand still at the node's rotation (see ShootAlternate), and walking
    /// pedestrians do not reroute on these nodes.
    /// </summary>
    public bool isStaticSpawn;

    public string[] spawnedAnimSet;
    


    [Header("==================== Vehicle Nodes Settings ====================")]
    public CarScript[] VehiclesToPool;
    public int noOfVehicles;
    public CarScript[] pooled_Vehicles;

    /// <summary>
    /// Set by ShootV when a car is placed here; a parked-vehicle node will not spawn again while
    /// this is true or OccupiedBy is set.
    /// </summary>
    public bool isOccupied;
    public GameObject OccupiedBy;
    public GameObject VehicleContainer;



    /// <summary>
    /// Keeps the pools from being built twice.
    /// </summary>
    bool hasInstantiate;
    public WorldManager wm;
    /// <summary>
    /// Gates pedestrian, police and traffic spawns and pool creation; parked vehicles ignore it.
    /// </summary>
    public bool AllowSpawn = true;



    private void Start()
    {
        StartAlternate();
    }

    // GameLogic drives OnUpdate only while the node is enabled, as it does for the pedestrians and cars.
    private void OnEnable()
    {
        // gl must be assigned before the object is enabled, since OnEnable runs before Start.
        gl.RegisterUpdateObject(this);
    }

    private void OnDisable()
    {
        gl.DeRegisterUpdateObject(this);
    }


    void StartAlternate()
    {
        // Must be cached first because InstantiateObjects parents the NPCs to it.
        _cacheTransform = transform;
        InstantiateObjects();

    }

    public virtual void OnUpdate(float dt)
    {
        // Squared distance avoids a square root; distanceTarget must be assigned or this throws.
        distance = (_cacheTransform.position - distanceTarget.position).sqrMagnitude;
        // 6400 is 80 units squared. A target 70 units away gives 4900, which is in range; one 90
        // units away gives 8100, which is out.
        if (distance < 6400f)
        {
            if (!spawnDone)
            {
                if (nodeType == NodeType.Pedestrian && AllowSpawn)
                {
                    wm.ShootAlternate(this);
                }
                else if (nodeType == NodeType.Police && AllowSpawn)
                {
                   
                        wm.ShootAlternate(this);
                   
                }
                else if (nodeType == NodeType.ParkedVehicle)
                {
                    if (!isOccupied)
                    {
                        if (OccupiedBy == null)
                        {
                            wm.ShootV(gameObject, false);
                        }
                    }
                }

                else if (nodeType == NodeType.Traffic && AllowSpawn)
                {
                    if (!isOccupied)
                    {
                       
                        // The global traffic cap is checked here; ShootV raises currentTrafficCars
                        // once a car is placed.
                        if (wm.currentTrafficCars < wm.maxTrafficCars)
                        {
                            Debug.Log("max trafic from other class : " + wm.maxTrafficCars);
                            wm.ShootV(gameObject, true);
                        }
                    }
                }
                // Set even when nothing spawned (cap reached or pool entry busy), so the next try
                // waits until the target leaves range and comes back.
                spawnDone = true;
            }
        }
        else
        {
            if (spawnDone)
            {
                spawnDone = false;
            }
        }
    }
    /// <summary>
    /// Unlike OnUpdate, spawnDone is set only when a pedestrian, police or traffic spawn is
    /// requested. The parked-vehicle branch never sets it and relies on isOccupied to block
    /// repeats.
    /// </summary>
    public void Spawn()
    {
        
         
            if (!spawnDone)
            {
                if (nodeType == NodeType.Pedestrian && AllowSpawn)
                {
                    wm.ShootAlternate(this);
                    spawnDone = true;
                }
               else if (nodeType == NodeType.Police && AllowSpawn)
                {
                    
                            wm.ShootAlternate(this);
                            spawnDone = true;
                    
                }
                else if (nodeType == NodeType.ParkedVehicle)
                {
                    if (!isOccupied)
                    {
                        if (OccupiedBy == null)
                        {
                            wm.ShootV(gameObject, false);
                        }
                    }

                }
                else if (nodeType == NodeType.Traffic)
                {
                    if (!isOccupied)
                    {
                        if (AllowSpawn)
                        {
                            if (wm.currentTrafficCars < wm.maxTrafficCars)
                            {
                                wm.ShootV(gameObject, true);
                                spawnDone = true;
                            }
                        }
                    }
                }
            }
        
    }

    // object pooling pedestrians script
    public void InstantiateObjects()
    {
        if (!hasInstantiate)
        {
            // If AllowSpawn is false here, hasInstantiate stays false, so a later call can still
            // build the pools.
            if (AllowSpawn)
            {
                for (int i = 0; i < pooledObjects.Length; i++)
                {
                    // Each slot gets a random prefab, so a pool may hold repeats of one prefab.
                    EnemyAI_Alternate go = Instantiate(NPCToPool[Random.Range(0, NPCToPool.Length)]);
                    go._transform.parent = _cacheTransform;
                    pooledObjects[i] = go;
                }


                // vehicle instantiate
                for (int i = 0; i < pooled_Vehicles.Length; i++)
                {
                    CarScript go = Instantiate(VehiclesToPool[Random.Range(0, VehiclesToPool.Length)]);
                    // VehicleContainer must be set whenever pooled_Vehicles is non-empty.
                    go._cacheTransform.parent = VehicleContainer.transform;
                    pooled_Vehicles[i] = go;
                }



                hasInstantiate = true;
            }
        }
    }

    /// <summary>
    /// Tries one random slot with no search. It returns null if that NPC is dead or already active,
    /// or if it is police while the police count is at its cap. Example: with 4 slots and pick 2
    /// active, the result is null even when other slots are free.
    /// </summary>
    public OptimizedPedestrians GetPooledNPC()
    {
        int randomNr = Random.Range(0, pooledObjects.Length);

        if (!pooledObjects[randomNr].isDead && !pooledObjects[randomNr].gameObject.activeInHierarchy)
        {
            if (pooledObjects[randomNr].NPCType == EnemyAI_Alternate.NpcType.Police)
            {
                if (wm.currentPoliceNPC < wm.MaxPoliceNPCSpawn)
                {
                    return pooledObjects[randomNr].op;
                }
            }
            else
            {
                return pooledObjects[randomNr].op;
            }
            return null;
        }
        else
        {
            return null;
        }

    }

    /// <summary>
    /// Same single random pick as GetPooledNPC, with no police-style cap; null means the chosen car
    /// is dead or in use.
    /// </summary>
    public CarScript Request_PooledVehicle()
    {
        int randomNr = Random.Range(0, pooled_Vehicles.Length);

        if (!pooled_Vehicles[randomNr].isDead && !pooled_Vehicles[randomNr].gameObject.activeInHierarchy)
        {
            return pooled_Vehicles[randomNr];
        }
        else
        {
            return null;
        }

    }
    private void OnDrawGizmosSelected()
    {
        // Draws a blue line to each neighbour in the editor while the node is selected.
        if(connect_Nodes.Count !=0)
        {
                Gizmos.color = Color.blue;
                 
            for (int i = 0; i < connect_Nodes.Count; i++)
            {
                Gizmos.DrawLine(this.transform.position ,connect_Nodes[i].transform.position );
            }
            
        }
    }

    public enum NodeType
    {
        Pedestrian,
        ParkedVehicle,
        Traffic,
        Police
    }
}
