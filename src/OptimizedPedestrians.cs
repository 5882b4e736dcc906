/*
 * Drives a pooled pedestrian: it moves the pedestrian forward along its facing each update, routes
 * it between pedestrian nodes, and returns it to the pool by deactivating it.
 * WorldManager.ShootAlternate positions it, sets wm and gl, and calls EnablePedestrianVision;
 * activating the object runs OnEnable, which registers with GameLogic so OnUpdate runs. The timer,
 * out-of-view, DisablePedestrian and DisablePedestrian2 paths each decrement currentPedestrians
 * and, for police, currentPoliceNPC, guarded at zero, so ShootAlternate's caps can free up. The
 * remaining methods switch speed, animator and collider state for scripted moments.
 */
using System.Collections;
using UnityEngine;

public class OptimizedPedestrians : MonoBehaviour , IUpdateable
{
   
    [Header("==================== Important References ====================")]
     public Transform _cacheTransform;
     public Rigidbody _cacheRigidbody;
     public Animator animator;
     public SkinnedMeshRenderer characterMesh;
     public EnemyAI_Alternate eai;
     public CapsuleCollider _capsuleCollider;
     public GameLogic gl;
     public WorldManager wm;
     public GameObject currentNode;
     public GameObject PreviousNode;
     public GameObject ParentNode;

 

    [Header("==================== Animations & Speed ====================")]
     public string CustomWalkAnimation;
     public string CustomIdleAnimation;
     public float walkSpeed;
     /// <summary>
     /// Units per second; OnUpdate scales it by the frame time.
     /// </summary>
     public float currentSpeed = 0.03f;
     /// <summary>
     /// Countdown in seconds, reset to 2 each time it expires.
     /// </summary>
     public float disableTimer = 2f;

     public bool _b_IsmyjumpingIsComplete = true;

     private float distance;
     private Transform distanceTarget;

     private Vector3 forward;
     private Vector3 newLocalPos;


    public bool activateTimer;
    /// <summary>
    /// Exempts the pedestrian from both despawn paths in OnUpdate and starts the custom walk on
    /// enable.
    /// </summary>
    public bool isSM_Specific;
    public bool isSomeOneWantsMeToSitIn;

    private void OnEnable()
    {
        // Registration uses gl, which ShootAlternate assigns before activating the object.
        gl.RegisterUpdateObject(this);
        if(isSM_Specific)
        {
            if(currentSpeed > 0)
            {
                animator.Play(CustomWalkAnimation);
                animator.SetBool("CustomWalk", true);
            }
        }
    }

    private void OnDisable()
    {
        DeRegisterUpdate();
    }
    public void DeRegisterUpdate()
    {
        gl.DeRegisterUpdateObject(this);
    }

    public virtual void OnUpdate(float dt)
    {
        // Moves the rigidbody position directly rather than by force. Example: speed 1.5 and dt
        // 0.02 give 0.03 units this frame.
        forward = _cacheTransform.forward * (currentSpeed * dt);
        _cacheRigidbody.position += forward;

        if (activateTimer)
        {
            if (!isSM_Specific)
            {
                // Example: four updates with dt 0.5 bring 2 down to 0, which triggers the despawn
                // below.
                disableTimer -= dt;
                if (disableTimer <= 0)
                {
                    activateTimer = false;
                    disableTimer = 2f;
                    // Turning the component off fires OnDisable, which removes it from GameLogic's
                    // updates.
                    enabled = false;
                    _cacheTransform.gameObject.SetActive(false);
                    if (wm.currentPedestrians != 0)
                    {
                        wm.currentPedestrians -= 1;
                        if(eai.NPCType ==EnemyAI_Alternate.NpcType.Police)
                        {
                            if (wm.currentPoliceNPC != 0)
                            {
                                wm.currentPoliceNPC -= 1;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Any pedestrian that is not chasing the player and not scripted is despawned as soon
            // as no camera renders its mesh.
            if (!activateTimer && !eai.playerDetected  && !isSM_Specific)
            {
                if (!characterMesh.isVisible) 
                {
                    if (enabled == true)
                    {
                        activateTimer = false;
                        disableTimer = 2f;
                        enabled = false;
                        _cacheTransform.gameObject.SetActive(false);
                        if (wm.currentPedestrians != 0)
                        {
                            wm.currentPedestrians -= 1;

                            if (eai.NPCType == EnemyAI_Alternate.NpcType.Police)
                            {
                                if (wm.currentPoliceNPC != 0)
                                {
                                    wm.currentPoliceNPC -= 1;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    public void ProstituteCall(Transform t)  
    {
        // Keeps its own height, so it turns only around the vertical axis toward t.
        _cacheTransform.LookAt(new Vector3(t.position.x ,_cacheTransform.position .y ,t.position.z) );

        wm.prostituteManager.PimpPanel(true);
        wm.prostituteManager.currentProstituteNPC = this;
        // Pauses scaled time; the game stays frozen until timeScale is set above zero again.
        Time.timeScale = 0f;
        wm.gm.StopCurrentCar();
    }

    /// <summary>
    /// Police are counted out of both counters, as on the OnUpdate paths.
    /// </summary>
    public void DisablePedestrian()
    {
        enabled = false;
        // The animator is turned off too; EnablePedestrianVision turns it back on.
        animator.enabled = false;
        _cacheTransform.gameObject.SetActive(false);

        if (wm.currentPedestrians != 0)
        {
            wm.currentPedestrians--;
            if (eai.NPCType == EnemyAI_Alternate.NpcType.Police && wm.currentPoliceNPC != 0)
            {
                wm.currentPoliceNPC--;
            }
        }
    }

    public void SittingInACar()
    {
        currentSpeed = walkSpeed;
        animator.Play(CustomWalkAnimation);
        animator.SetBool("CustomWalk", true);
        // Shrinks the capsule to a 0.1 radius.
        _capsuleCollider.radius = 0.1f;

    }

    public void ThroughtEAI()
    {
        // Uses the first DetectingObstacles found on this object or its children.
        GetComponentInChildren<DetectingObstacles>().SitThroughtAFunction();
    }
    public void UltaChalJao()
    {
        // Walks back toward PreviousNode, which must be set. With the collider made a trigger, it
        // passes through bodies instead of colliding.
        _cacheTransform.LookAt(PreviousNode.transform);
        currentSpeed = walkSpeed;
        animator.Play(CustomWalkAnimation);
        animator.SetBool("CustomWalk", true);
        _capsuleCollider.isTrigger = true;
    }
    public void StopYourself()
    {
        // Only speed and animator change; the collider is left as it is.
        currentSpeed = 0f;
        animator.SetFloat("Forward", 0);
        animator.SetBool("CustomWalk", false);
        
    }

    public void ContinueWalking()
    {
        currentSpeed = walkSpeed;
        animator.Play(CustomWalkAnimation );
        animator.SetBool("CustomWalk",true );
        _capsuleCollider.isTrigger = true;
    }
    /// <summary>
    /// Must be started as a coroutine. Updates stop at once while the body stays visible for delay
    /// seconds of scaled time; with timeScale at 0 it never finishes. Then it deactivates and
    /// decrements the counters.
    /// </summary>
    public IEnumerator DisablePedestrian2(float delay)
    {
        enabled = false;
        yield return new WaitForSeconds(delay);
        _cacheTransform.gameObject.SetActive(false);

        if (wm.currentPedestrians != 0)
        {
            wm.currentPedestrians--;
            if (eai.NPCType == EnemyAI_Alternate.NpcType.Police && wm.currentPoliceNPC != 0)
            {
                wm.currentPoliceNPC--;
            }
        }

       
    }

    public void EnablePedestrianVision()
    {
        // Police at heat level 1 or more get their AI enabled, but this component's enabled flag
        // is left unchanged. Walking therefore runs only if it was already enabled.
        if ((eai.NPCType == EnemyAI_Alternate.NpcType.Police) && wm.fs.current_heatLevel >= 1)
        {
            eai.enabled = true;
            animator.enabled = true;
            _cacheTransform.gameObject.SetActive(true);
        }
        else
        {
            enabled = true;
            animator.enabled = true;
            _cacheTransform.gameObject.SetActive(true);

            // Prostitutes spawn standing still; everyone else starts walking at walkSpeed.
            if (!eai.isProstitute)
            {
                currentSpeed = walkSpeed;
                animator.Play(CustomWalkAnimation);
                animator.SetBool("CustomWalk", true);
            }
            else
            {
                currentSpeed = 0;
                animator.SetFloat("Forward", 0);
                animator.SetBool("CustomWalk", false);
            }
        }
    }

    public void EnablePedestrianTrigger()
    {
        // Only reactivates the object; speed, animator and counters are untouched.
        _cacheTransform.gameObject.SetActive(true);
    }

    void OnTriggerEnter(Collider col)
    {
        // Only non-static pedestrian nodes reroute the walker; it passes through other nodes
        // unchanged.
        if (col.GetComponent<Nodes>())
        {
            if (col.GetComponent<Nodes>().nodeType == Nodes.NodeType.Pedestrian)
            {
                if(!col.GetComponent<Nodes>().isStaticSpawn)
                {
                    // Picks a random neighbour, and if that is where it came from, takes the next
                    // index with wrap-around. Example: 3 neighbours, pick 2 is the previous node,
                    // so 3 % 3 gives 0. A node with one neighbour still sends it back.
                    int n = Random.Range(0, col.gameObject.GetComponent<Nodes>().connect_Nodes.Count);
                    if (col.gameObject.GetComponent<Nodes>().connect_Nodes[n] == PreviousNode)
                    {
                        n += 1;
                        n %= col.gameObject.GetComponent<Nodes>().connect_Nodes.Count;
                    }
                    if (currentNode != null)
                    {
                        PreviousNode = currentNode;
                    }
                    else
                    {
                        // On the first node reached there is no currentNode yet, so the spawn node
                        // becomes the previous node.
                        PreviousNode = ParentNode;
                    }

                    currentNode = col.gameObject.GetComponent<Nodes>().connect_Nodes[n];
                    // Facing the target is all the steering there is; OnUpdate moves along the
                    // facing.
                    _cacheTransform.LookAt(currentNode.transform);
                }
            }
        }
    }
}
