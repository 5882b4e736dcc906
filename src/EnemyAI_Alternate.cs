/*
 * Drives one NPC (enemy, pedestrian or police) from idle or patrol through detection, chasing,
 * attacking, getting hit and dying. A game-wide registry calls OnUpdate each frame while the
 * component is enabled. OnUpdate sets the NavMeshAgent's speed and target and, once in stopping
 * distance, starts one named attack coroutine guarded by inAttack; the hit and fire window
 * callbacks clear that flag again. PlayerDetected switches the NPC into pursuit and can spread
 * detection to partners. GetHit applies damage and raises the felony heat level; on the lethal hit
 * it runs the kill bookkeeping, events and spawns, then tears the NPC down and deactivates it
 * eight seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Characters.ThirdPerson;

public class EnemyAI_Alternate : MonoBehaviour, IUpdateable
{

    /// <summary>
    /// Chooses which branch of OnUpdate runs once the NPC is in range: timed punches, a swing with
    /// the equipped melee weapon, or aiming and firing every frame.
    /// </summary>
    public enum ATTACK_TYPE { HandToHand, MeleeWeapon, RangedWeapon };

	/// ====== Setup Variables ======

	public GameManager gameManager;
    /// <summary>
    /// Cleared once this NPC has raised the heat level, and for police right after the spawn check,
    /// so the felony paths in GetHit that test it run at most once per NPC.
    /// </summary>
    public bool allowFelony = true;


	/// ====== Boolean Variables ======
	public bool incrementEnemiesKilled = true;

	/// ====== Startup Variables ======
	public enum Gender { Male, Female };
	[Header("==================== AI Settings ====================")]
    public Gender gender;
    /// <summary>
    /// When set, a car that is not a lethal hit and moves at speed 2 or less only stops the
    /// pedestrian controller in OnTriggerEnter, instead of killing the NPC.
    /// </summary>
    public bool isProstitute = false;

    public enum NPC_STATE
	{ Idle_Watch, Player_Detected, Patrolling }
	public NPC_STATE NPCState;

	public enum NpcType
	{ Enemy, Friendly, Police }
	public NpcType NPCType;

	public enum OPTIMIZED_AI
	{ YES, NO }
	public OPTIMIZED_AI Optimized_AI;

    public string startAnim = string.Empty;

	/// <summary>
	/// Set by PanicByShooting and by hits, so the shooting panic reaction plays at most once.
	/// </summary>
	public bool panicOnced;
	/// <summary>
	/// Set on the first hit that starts an escape or raises felony heat; later hits skip those
	/// steps.
	/// </summary>
	public bool hittedOnced;

	public bool levelFailIfKilled;
	public bool isDead;
	/// <summary>
	/// When true, the lethal branch of GetHit also disables the capsule collider, this component
	/// and the NavMeshAgent; when false they stay enabled.
	/// </summary>
	public bool WillDieOnGround = true;
	/// <summary>
	/// Tags that make a trigger contact run the car-hit checks in OnTriggerEnter; objects with
	/// these tags need a CarScript in a parent, because those checks read it.
	/// </summary>
	public string[] OnCollsionHit_Tags;
	/// <summary>
	/// Index 0 plays on a survivable hit and index 1 on a car hit, so at least two clips are needed
	/// wherever cars can hit this NPC.
	/// </summary>
	public AudioClip[] getHitAudio;
	public AudioSource audioSource;

	/// ====== Behaviour Variables ======
	[Space]
    [Space]
    [Space]
    [Header("==================== FireArm Shooting Reaction ====================")]
    public AudioClip[] FA_Voice_PrePanic;
	public AudioClip[] FA_Voice_PostPanic;
	/// <summary>
	/// Animator state names; PanicByShooting plays one at random, and the entry "CallPolice" also
	/// reports the shooting after its 3 s wait.
	/// </summary>
	public string[] panicReact;
	public string[] postPanicReact;


    [Space]
    [Space]
    [Space]
    [Header("==================== Hand2Hand/Melee Attack Reaction ====================")]
    public AudioClip[] H2H_Voice_PrePanic;
	public AudioClip[] H2H_Voice_PostPanic;

    [Space]
    [Space]
    [Space]
    [Header("==================== AI Attack Behaviour ====================")]
    public ATTACK_TYPE Current_Attack_Type;
    public GameObject bloodParticle;
    public ParticleSystem carHitBlood;

    /// ///////////////////////////////////////////////////////////////////////////

    public GameObject bloodSplash_Ground;
    public GameObject rightforearm;
    public GameObject leftforearm;
    public bool hitting;

    /// <summary>
    /// Keeps OnUpdate from restarting an attack coroutine every frame. It is cleared by
    /// SetMeleeHittingFalse, SetFireFalse, leaving range, a survivable hit or a detection reset.
    /// </summary>
    public bool inAttack;

    [HideInInspector]
    public bool canBeHit = true;


    public bool playerDetected = false;
    public GameObject EnemyVision;

    [HeaderAttribute("==================== Instantiate Settings ====================")]
    public GameObject[] instantiateObject;
    public EnableAfter[] instantiateAfter;
    public int[] InstantiateAfter_NoKilled;

    /// ///////////////////////////////////////////////////////////////////////////

    [HeaderAttribute("==================== Do After Killed Settings ====================")]
    [SerializeField] public TriggerEvents ThisKilled;
    [SerializeField] public TriggerEvents AllKilled;
    [SerializeField] public TriggerEvents NoOfKilled;

    /// <summary>
    /// Mission kill count at which NoOfKilled fires. The lethal branch compares it with
    /// enemiesDefeated after GameManager.EnemyKilled has been called for this death (when
    /// incrementEnemiesKilled is set).
    /// </summary>
    public int NoKilled;
    [System.Serializable] public class TriggerEvents : UnityEngine.Events.UnityEvent { }
    public bool UpdateSummaryPoint;
    public string SummaryPoint;

    /// ///////////////////////////////////////////////////////////////////////////

    [HeaderAttribute("==================== Arrow Update Settings ====================")]
    public bool updateArrow;
    public EnableAfter updateAfter;
    public int numberOfEnemies3;
    /// ///////////////////////////////////////////////////////////////////////////

    public enum DisableAfter { AllEnemiesKilledDisableAfter = -1, ThisEnemyKilledDisableAfter = 0, NumberOfEnemiesDisableAfter = 1 }
    /// <summary>
    /// The explicit values -1, 0 and 1 only label the cases; the spawn loop compares enum members,
    /// never the numbers.
    /// </summary>
    public enum EnableAfter { AllEnemiesKilled = -1, ThisEnemyKilled = 0, NumberOfEnemies = 1 }
    public GameObject HealthBarRoot;

    // ====================== AI Teams Handling ====================== //

    [Header("===== AI Partners Settings =====")]
    public GameObject[] partners;

    public enum AlertPartnersAfter
    { Killed, PlayerDetected, Both, None }
    /// <summary>
    /// None means partners are never alerted. Killed alerts them only from a GetHit that has
    /// already set isDead. PlayerDetected and Both alert them on the first call to AlertPartners.
    /// </summary>
    public AlertPartnersAfter alertPartnersAfter = AlertPartnersAfter.None;
    public bool partnersAlerted = false;

    // ====================== Behaviour Controlling Scripts ====================== //
    [HeaderAttribute("==================== Important References ====================")]
    public Animator animator;
    public HealthManager hm;
    public Transform _transform;
    public Rigidbody cacheRigibody;
    public AICharacterControl aicc;
    /// <summary>
    /// Filled only in the lethal branch of GetHit, to find and hide the radarSprite child.
    /// </summary>
    SpriteRenderer[] sprites;
    public NavMeshAgent nma;
    public OptimizedPedestrians op;
    public HandToHandCombat hand2handCombat;
    public RangedWeapons rangedWeapons;
    public MeleeWeapons meleeWeapons;
    public DetectingObstacles aicardetector;



    private void Start()
    {
        InitializeStart();
    }

    // OnUpdate is driven by this registry rather than Unity's Update; registration follows the
    // enable state.
    private void OnEnable()
    {
        gameManager.gl.RegisterUpdateObject(this);
    }

    public void OnDisable()
    {
        gameManager.gl.DeRegisterUpdateObject(this);
    }

    /// <summary>
    /// The police spawn check runs first because it may change Current_Attack_Type and call
    /// PlayerDetected. Both must happen before SelectAttack equips a weapon and before the
    /// optimized-AI shutdown, which a detected NPC skips.
    /// </summary>
    private void InitializeStart()
    {
        /// If AI is Police
        if (NPCType == NpcType.Police && allowFelony == true)
        {
            PoliceSpawnCheck();
            allowFelony = false;
        }

        /// If AI plays an anim on start
        if (startAnim != string.Empty)
        {
            // StartAnim stays true until PlayerDetected, GetHit or RunToPoint clears it, so the
            // custom start state can hold.
            animator.SetBool("StartAnim", true);
            animator.Play(startAnim);
        }

        // Optimized NPCs start with physics, controller, agent and animator off, unless already
        // detected (a police spawn under heat). PlayerDetected turns the rigidbody, agent and
        // controller back on.
        if (Optimized_AI == OPTIMIZED_AI.YES && !playerDetected)
        {
            cacheRigibody.isKinematic = true;
            aicc.enabled = false;
            nma.enabled = false;
            animator.enabled = false;
        }

        //// call initialize check
        InitializeWeapons();
        //// call attack check
        SelectAttack();
    }


    /// <summary>
    /// Equips the configured weapon kind and hides the other kind's equipped weapon. The melee
    /// branch reads rangedWeapons, and the ranged branch meleeWeapons, without a null check, so
    /// both components must be assigned whenever either is.
    /// </summary>
    void SelectAttack()
    {
        if (Current_Attack_Type == ATTACK_TYPE.MeleeWeapon && meleeWeapons)
        {
            meleeWeapons.EquipMeleeWeapon();
            if (rangedWeapons.Current_Equipped_Weapon)
            {
                rangedWeapons.Current_Equipped_Weapon.gameObject.SetActive(false);
            }
        }
        else if (Current_Attack_Type == ATTACK_TYPE.RangedWeapon && rangedWeapons)
        {
            rangedWeapons.EquipRangedWeapon();
            if (meleeWeapons.Current_Equipped_Weapon)
            {
                meleeWeapons.Current_Equipped_Weapon.gameObject.SetActive(false);
            }
        }
        else if (nma)
        {
            // A hand-to-hand NPC without weapon components gets a stopping distance of 1 here;
            // PlayerDetected replaces it with the hand-to-hand attack range.
            nma.stoppingDistance = 1;
        }
    }

    public void InitializeWeapons()
    {
        // The true argument includes inactive children, and the forearm itself is part of the
        // result. Each call adds entries to the available lists again, so this should run once per
        // NPC.
        foreach (Transform rightarms in rightforearm.GetComponentsInChildren<Transform>(true))
        {
            if (rightarms.GetComponent<HitCheck>() && rightarms.GetComponent<HitCheck>().Attack_Type == HitCheck.AttackType.MeleeWeapon && rightarms.GetComponent<HitCheck>().hasWeapon == true)
            {
                /// EnemyMeleeScripts
                meleeWeapons.AvailableMeleeWeapon.Add(rightarms.GetComponent<HitCheck>());
            }

            if (rightarms.GetComponent<WeaponScript>() && rightarms.GetComponent<WeaponScript>().hasWeapon == true)
            {
                rangedWeapons.AvailableRangedWeapons.Add(rightarms.GetComponent<WeaponScript>());
            }
        }
        foreach (Transform leftarms in leftforearm.GetComponentsInChildren<Transform>(true))
        {
        }
    }


    /// Set LevelFail on Enemy Killed
    public void SetLevelFailIfKilled(bool val)
    {
        levelFailIfKilled = val;
    }
    /// <summary>
    /// Runs only while alive. It sets the agent speed (0 while the GetHit state plays, else the
    /// hand-to-hand speed, which all attack types use), retargets a detected NPC to the player or
    /// the player's car, and then compares remainingDistance with stoppingDistance to start or stop
    /// attacks.
    /// </summary>
    public virtual void OnUpdate(float dt)
    {
        if (!isDead)
        {
            AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);
            if (animState.IsName("GetHit") && playerDetected == true)
            {
                nma.speed = 0f;
            }
            else if (playerDetected == true && !isDead && !inAttack)
            {
                nma.speed = hand2handCombat.Hand2Hand_Attack_Speed;
            }

            // While the player is detected and in a car, the car is chased instead of the player's
            // body. An undetected NPC keeps its own target.
            if (playerDetected && gameManager.inCar == true)
            {
                aicc.SetTarget(gameManager.currentCar.transform);
            }
            else if (playerDetected)
            {
                aicc.SetTarget(gameManager.player._transform);
            }

            if (nma.enabled == true)
            {
                // Example: with stoppingDistance 1.5 and remainingDistance 1.2 the in-range branch
                // runs; at 1.8 the out-of-range branch resets the attack and restores chase speed.
                if (nma.remainingDistance <= nma.stoppingDistance && playerDetected == true)
                {
                    if (Current_Attack_Type == ATTACK_TYPE.HandToHand)
                    {
                        if (!inAttack)
                        {
                            // StopCoroutine with a string only stops coroutines that were started
                            // by the same name, which is why every attack here is started by name.
                            StopCoroutine("StartMeleeAttack");
                            StopCoroutine("StartMeleeAttack");
                            StartCoroutine("StartPunching");

                            inAttack = true;
                            nma.speed = 0;
                        }
                    }
                    else if (Current_Attack_Type == ATTACK_TYPE.MeleeWeapon)
                    {
                        if (!inAttack)
                        {
                            StopCoroutine("StartPunching");
                            StopCoroutine("StartMeleeAttack");
                            // The 0f argument fills the delay parameter; the coroutine itself
                            // waits the equipped weapon's re-hit time.
                            StartCoroutine("StartMeleeAttack", 0f);

                            inAttack = true;
                            nma.speed = 0;
                        }
                    }
                    else if (Current_Attack_Type == ATTACK_TYPE.RangedWeapon)
                    {
                        // A ranged NPC keeps turning toward its target on the horizontal plane
                        // every frame it is in range, not only when a shot starts.
                        _transform.LookAt(new Vector3(aicc.target.position.x, _transform.position.y, aicc.target.position.z));
                        animator.SetBool("Aim", true);

                        if (!inAttack)
                        {
                            // StartShooting only triggers the weapon once; inAttack stays true
                            // until SetFireFalse or leaving range clears it.
                            StartCoroutine("StartShooting");
                            inAttack = true;
                            nma.speed = 0;
                        }
                    }
                }
                else if (nma.remainingDistance > nma.stoppingDistance && playerDetected == true)
                {
                    // Clearing inAttack first means that, for the ranged type, leaving range
                    // always stops the weapon's FireW coroutine, drops the aim and resets the Fire
                    // trigger below.
                    inAttack = false;
                    if (!inAttack && Current_Attack_Type != ATTACK_TYPE.RangedWeapon)
                    {
                        StopCoroutine("StartPunching");
                        StopCoroutine("StartMeleeAttack");

                        // Chase speed is restored only if the NPC is not mid-flinch, matching the
                        // speed rule at the top of OnUpdate.
                        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("GetHit") && !isDead)
                        {
                            nma.speed = hand2handCombat.Hand2Hand_Attack_Speed;
                        }
                    }

                    if (inAttack == true && Current_Attack_Type == ATTACK_TYPE.RangedWeapon)
                    {
                        _transform.LookAt(new Vector3(aicc.target.position.x, _transform.position.y, aicc.target.position.z));
                    }
                    
                    if (Current_Attack_Type == ATTACK_TYPE.RangedWeapon && !inAttack)
                    {
                        rangedWeapons.StopCoroutine("FireW");

                        animator.SetBool("Aim", false);
                        animator.ResetTrigger("Fire");

                        rangedWeapons.isFiring = false;

                        inAttack = false;

                        if (animator.GetCurrentAnimatorStateInfo(0).IsName("GetHit") == false && !isDead)
                        {
                            nma.speed = hand2handCombat.Hand2Hand_Attack_Speed;
                        }
                    }
                }
            }
        }
    }


    /// Delay for Hit
    public void SetCanBeHit()
    {
        // Closes the hit window for 0.4 s; CanBeHit reopens it. StopAllCoroutines, as on death,
        // cancels the reopening and leaves canBeHit false.
        canBeHit = false;
        StartCoroutine("CanBeHit");
    }
    public IEnumerator CanBeHit()
    {
        yield return new WaitForSeconds(0.4f);
        canBeHit = true;
    }



    ////////////////////////// AI Melee - Shooting Execution Code ///////////////////////////////

    /////// AI Melee #1 ///////
    public IEnumerator StartPunching()
    {
        // Waits 0.5 s, faces the player on the horizontal plane and fires one punch trigger. It
        // never clears inAttack itself; that comes from SetMeleeHittingFalse or leaving range.
        if (!isDead)
        {
            // A melee-weapon NPC only gets one extra frame of delay here; the punch still follows.
            if (Current_Attack_Type == ATTACK_TYPE.MeleeWeapon)
            {
                yield return null;
            }
        
            yield return new WaitForSeconds(0.5f);

            _transform.LookAt(new Vector3(gameManager.player._transform.position.x, _transform.position.y, gameManager.player._transform.position.z));

            /// Hitting Animation
            int r = UnityEngine.Random.Range(0, 2);
            if (r == 0)
            {
                animator.SetTrigger("PunchA");
            }
            if (r == 1)
            {
                animator.SetTrigger("PunchB");
            }
        }
    }


    /////// AI Melee #2 ///////

    public IEnumerator StartMeleeAttack(float delay)
    {
        if (!isDead)
        {
            if (Current_Attack_Type == ATTACK_TYPE.HandToHand)
            {
                yield return null;
            }

            // Needs an equipped melee weapon. Example: a Weapon_ReHit_Time of 1.2 means the swing
            // trigger fires 1.2 s after the NPC reaches stopping distance.
            yield return new WaitForSeconds(meleeWeapons.Current_Equipped_Weapon.Weapon_ReHit_Time);

            _transform.LookAt(new Vector3(gameManager.player._transform.position.x, _transform.position.y, gameManager.player._transform.position.z));

            /// Hitting Animation from Array
            animator.SetTrigger(meleeWeapons.Current_Equipped_Weapon.MeleeWeapon_Animation[UnityEngine.Random.Range(0, meleeWeapons.Current_Equipped_Weapon.MeleeWeapon_Animation.Length)]);
        }
    }


    /////// AI Shooting
    public IEnumerator StartShooting()
    {
        if (!isDead)
        {
            if (Current_Attack_Type != ATTACK_TYPE.RangedWeapon)
            {
                yield return null;
            }

            // Skips the trigger while the weapon already reports firing; SetFireTrue and
            // SetFireFalse keep that flag in step with the shot.
            if (!rangedWeapons.isFiring)
            {
                rangedWeapons.FireTrigger();
            }
        }
    }



    //////// WillReceiveHit
    public IEnumerator StartGettingHit()
    {
        // Every 4 s it fires GetHit, takes 50 health and starts itself again by name, so it
        // repeats until stopped. Example: 120 health becomes 70, 20, then -30, when Dead is set.
        // It bypasses GetHit, so no death bookkeeping runs.
        yield return new WaitForSeconds(4f);

        animator.SetTrigger("GetHit");

        if (hm.health > 0)
        {
            hm.health -= 50;
        }
        if (hm.health <= 0)
        {
            animator.SetBool("Dead", true);
        }
        StartCoroutine("StartGettingHit");
    }


    /// Hitting Check Triggers
    public void SetMeleeHittingTrue()
    {
        // Forearm colliders are live only between these two calls, so melee hits register only in
        // that window.
        hitting = true;
        rightforearm.GetComponent<Collider>().enabled = true;
        leftforearm.GetComponent<Collider>().enabled = true;
    }
    public void SetMeleeHittingFalse()
    {
        hitting = false;
        rightforearm.GetComponent<Collider>().enabled = false;
        leftforearm.GetComponent<Collider>().enabled = false;
        // Clearing inAttack here lets OnUpdate start the next swing on a later frame while the
        // target stays in range.
        inAttack = false;
    }

    /// Hitting Fire Triggers
    public void SetFireTrue()
    {
        rangedWeapons.isFiring = true;
    }
    public void SetFireFalse()
    {
        rangedWeapons.isFiring = false;
        // Ends the shot so OnUpdate may start StartShooting again on a later frame while in range.
        inAttack = false;
    }

    /// AI Partners Activate on Contact
    public void AlertPartners()
    {
        // With Killed, the call from PlayerDetected does nothing because isDead is false there;
        // only a GetHit after death passes this test.
        if (alertPartnersAfter == AlertPartnersAfter.Both || alertPartnersAfter == AlertPartnersAfter.PlayerDetected || (alertPartnersAfter == AlertPartnersAfter.Killed && isDead))
        {
            for (int i = 0; i < partners.Length; i++)
            {
                // Partner entries without this component are skipped, as are dead or already
                // detecting ones, so alerts never chain back into an NPC that is already chasing.
                if (partners[i].GetComponent<EnemyAI_Alternate>() != null && !partners[i].GetComponent<EnemyAI_Alternate>().isDead && !partners[i].GetComponent<EnemyAI_Alternate>().playerDetected)
                {
                    partners[i].GetComponent<EnemyAI_Alternate>().PlayerDetected();
                }
            }
            // Not set with None, or with Killed before the death, so each later call re-enters
            // this method and does nothing.
            partnersAlerted = true;
        }
    }


    // Player Detected
    public void PlayerDetected()
    {
        // Nothing happens while dead, already detecting, or while the player is in a conversation,
        // so repeated calls are harmless.
        if (!isDead && playerDetected == false && gameManager.fs.InConversation == false)
        {
            // Turns off the car obstacle detector, so it no longer acts while the NPC chases.
            aicardetector.gameObject.SetActive(false);
            NPCState = NPC_STATE.Player_Detected;
            playerDetected = true;
            // Retagged Enemy for as long as it chases; the lethal branch of GetHit sets Untagged.
            gameObject.tag = "Enemy";

            /// Add Police Man Class to police wanted
            if (NPCType == NpcType.Police)
            {
                // The Contains check keeps a police NPC from being listed twice among the
                // pursuers.
                if (!gameManager.fs._PoliceMenBehindTony.Contains(this))
                {
                    gameManager.fs.AddThisPoliceMan(this);
                }
            }


            if (animator)
            {
                animator.SetBool("StartAnim", false);
                animator.SetBool("CustomWalk", false);
            }
            if (cacheRigibody)
            {
                cacheRigibody.isKinematic = false;
            }

            if (nma)
            {
                nma.enabled = true;
                nma.speed = hand2handCombat.Hand2Hand_Attack_Speed;
            }
            if (aicc)
            {
                aicc.character.enabled = true;
                aicc.enabled = true;
                aicc.target = gameManager.player._transform;
            }

            // If the component was disabled, this runs OnEnable and registers OnUpdate with the
            // registry again.
            enabled = true;

            if (GetComponent<RunCirclesNavMesh>() && GetComponent<RunCirclesNavMesh>().enabled == true)
            {
                GetComponent<RunCirclesNavMesh>().enabled = false;
            }

            // The pedestrian controller and RunCirclesNavMesh are switched off so that only the
            // NavMeshAgent path moves the NPC while it chases.
            if (op && op.enabled == true)
            {
                op.enabled = false;
                op.DeRegisterUpdate();
            }

            if (!partnersAlerted)
            {
                AlertPartners();
            }

            /// If Melee Weapons
            if (Current_Attack_Type == ATTACK_TYPE.MeleeWeapon)
            {
                meleeWeapons.EquipMeleeWeapon();
            }
            /// if Ranged Weapons
            else if (Current_Attack_Type == ATTACK_TYPE.RangedWeapon)
            {
                rangedWeapons.EquipRangedWeapon();
            }
            //// If HandToHand
            else
            {
                // Hand-to-hand NPCs stop at their attack range, so the in-range branch of OnUpdate
                // starts punching from that distance.
                nma.stoppingDistance = hand2handCombat.Hand2Hand_AttackRange;
            }
        }
    }

    /// <summary>
    /// Drops detection right away and leaves the vision object off; unlike ResetDetection, nothing
    /// turns vision back on here.
    /// </summary>
    public void FelonyBribePaid()
    {
        if (!isDead && playerDetected)
        {
            NPCState = EnemyAI_Alternate.NPC_STATE.Idle_Watch;
            aicc.target = null;
            EnemyVision.SetActive(false);
            // Turning off castLine on each child detector stops their detection lines as well as
            // hiding the vision object.
            foreach (PlayerDetected pd in EnemyVision.GetComponentsInChildren<PlayerDetected>())
            {
                pd.castLine = false;
            }
            playerDetected = false;
            hitting = false;
            StopCoroutine("StartMeleeAttack");
            StopCoroutine("StartPunching");

            // Also disables both forearm colliders and clears inAttack, so a swing already under
            // way cannot land after the bribe.
            SetMeleeHittingFalse();
            animator.SetBool("Aim", false);

            nma.speed = 0f;

            inAttack = false;

        }
    }

    /// <summary>
    /// Stops the NPC in its start animation and hands movement back to RunCirclesNavMesh if
    /// present; detection flags are left unchanged.
    /// </summary>
    public void IdleWatch()
    {
        if (!isDead)
        {
            NPCState = EnemyAI_Alternate.NPC_STATE.Idle_Watch;
            animator.SetBool("StartAnim", true);
            aicc.target = null;
            nma.speed = 0f;
            if (GetComponent<RunCirclesNavMesh>() && GetComponent<RunCirclesNavMesh>().enabled == false)
            {
                GetComponent<RunCirclesNavMesh>().enabled = true;
            }
        }
    }
    /// <summary>
    /// Same reset as FelonyBribePaid, but after 7 s the vision object comes back on, so the NPC can
    /// detect the player again.
    /// </summary>
    public IEnumerator ResetDetection()
    {
        if (!isDead && playerDetected)
        {
            NPCState = NPC_STATE.Idle_Watch;
            aicc.target = null;
            EnemyVision.SetActive(false);
            foreach (PlayerDetected pd in EnemyVision.GetComponentsInChildren<PlayerDetected>())
            {
                pd.castLine = false;
            }
            playerDetected = false;
            hitting = false;
            StopCoroutine("StartMeleeAttack");
            StopCoroutine("StartPunching");

            SetMeleeHittingFalse();
            animator.SetBool("Aim", false);

            nma.speed = 0f;

            inAttack = false;

            yield return new WaitForSeconds(7f);
            // Checked again after the wait, since the vision object can be destroyed during the 7
            // s.
            if (EnemyVision)
            {
                EnemyVision.SetActive(true);
            }
        }
    }

    /// Pedestrian Triggers //////

	public void RunToPoint(Transform target)
    {
        // Sends the NPC to the given transform at speed 1 through the character controller's
        // target.
        animator.SetBool("StartAnim", false);
        animator.SetBool("CustomWalk", false);
        aicc.target = target;
        nma.speed = 1;
    }
	/// <summary>
	/// Runs only on the first hit, since it sets hittedOnced before waiting. The NPC cowers for 3 s
	/// with the pedestrian controller at speed 0, then plays a pre-panic line and resumes at speed
	/// 3.5.
	/// </summary>
	public IEnumerator PedestrianPointEscape(Transform target)
	{
		if (hittedOnced == false)
		{
            animator.SetBool("Panic", true);
			animator.Play("Terrified");
			panicOnced = true;
			op.currentSpeed = 0;
			animator.SetFloat("Forward", 0f);
			hittedOnced = true;
			yield return new WaitForSeconds(3f);
			audioSource.PlayOneShot(FA_Voice_PrePanic[Random.Range(0,FA_Voice_PrePanic.Length)]);
			animator.SetBool("Panic", false);
			op.currentSpeed = 3.5f;
			animator.SetFloat("Forward", 0.9f);
		}
	}

	//========== Pedestrian - Shooting ===========

	public IEnumerator PanicByShooting()
	{
		// Runs once per NPC and only with a pedestrian controller. The voice and reaction arrays
		// must not be empty, since Random.Range(0, 0) returns 0 and indexing an empty array
		// throws.
		if (!panicOnced && op)
		{
            animator.SetBool("StartAnim", false);
			animator.SetFloat("Forward", 0f);
			animator.SetBool("CustomWalk", false);
			op.currentSpeed = 0;
			panicOnced = true;
			_transform.LookAt(new Vector3(gameManager.playerObject.transform.position.x, _transform.position.y, gameManager.playerObject.transform.position.z));
			audioSource.PlayOneShot(FA_Voice_PrePanic[Random.Range(0, FA_Voice_PrePanic.Length)]);
			yield return new WaitForSeconds(1f);
			// If the NPC was detected during the 1 s wait, the panic reaction is skipped and it
			// keeps chasing.
			if (!playerDetected)
			{
				int panic_id = Random.Range(0, panicReact.Length);

				animator.SetBool("Panic", true);
				animator.Play(panicReact[panic_id].ToString());
				yield return new WaitForSeconds(3f);
				// Only the reaction named exactly "CallPolice" reports the shooting, and only
				// after its 3 s animation wait.
				if (panicReact[panic_id] == "CallPolice")
				{
					gameManager.fs.PedestrianCallReport();
				}
				animator.SetBool("Panic", false);
				audioSource.PlayOneShot(FA_Voice_PostPanic[Random.Range(0, FA_Voice_PostPanic.Length)]);
				// Only a patrolling NPC resumes walking toward its current node; others stay
				// stopped at speed 0.
				if (NPCState == NPC_STATE.Patrolling)
				{
					op.currentSpeed = 3.5f;
					op._cacheTransform.LookAt(op.currentNode.transform);
					animator.SetFloat("Forward", 0.9f);
				}
			}
		}
	}

	/// <summary>
	/// Restores chase speed after something has set it to 0.
	/// </summary>
	public void ChaseAgain()
	{
		if (!isDead)
		{
			nma.speed = hand2handCombat.Hand2Hand_Attack_Speed;
		}
	}


	////////% Integrated GetHit Function % ///////////
	public void GetHit(int damage, bool showBlood = true, bool isGun = false)
    {
        // Applies damage and then branches on the health left. A survivable hit plays blood and
        // sound and reacts by NPC type; the lethal branch runs the once-only kill bookkeeping,
        // guarded by isDead, and then tears the NPC down. Partners are alerted at the end in both
        // cases.
        if (animator)
        {
            animator.SetBool("StartAnim", false);
            animator.SetBool("CustomWalk", false);
        }

        hitting = false;
        // Clearing triggers first keeps a stale GetHit, Fire or swing trigger from firing after
        // the flinch; only one randomly chosen swing trigger of the equipped weapon is cleared.
        animator.ResetTrigger("GetHit");
        animator.ResetTrigger("Fire");
        if (meleeWeapons.Current_Equipped_Weapon)
        {
            animator.ResetTrigger(meleeWeapons.Current_Equipped_Weapon.MeleeWeapon_Animation[Random.Range(0, meleeWeapons.Current_Equipped_Weapon.MeleeWeapon_Animation.Length)]);
        }
        animator.SetBool("Aim", false);
        animator.SetTrigger("GetHit");

        // Health drops only while above zero. Example: 30 health and 50 damage gives -20, which
        // selects the lethal branch below, where health is clamped to 0.
        if (hm.health > 0)
        {
            hm.health -= damage;
        }
        bloodParticle.SetActive(true);
        bloodParticle.GetComponent<ParticleSystem>().Play();
        if (hm.health > 0)
        {
            /// New Additons ///
            if (showBlood == true)
            {
                Instantiate(bloodSplash_Ground, new Vector3(_transform.position.x, _transform.position.y + 0.1f, _transform.position.z), Quaternion.identity);
            }
            audioSource.PlayOneShot(getHitAudio[0]);


            if (NPCType == NpcType.Enemy)
            {
                if (playerDetected == false && hittedOnced == false)
                {
                    PlayerDetected();
                    // The active felony police unit is looked up by its clone name; its detection
                    // and the heat increase happen only on the first hit while this NPC still
                    // allows felony.
                    if (GameObject.Find("Police_fs(Clone)") && allowFelony == true)
                    {
                        GameObject.Find("Police_fs(Clone)").GetComponent<EnemyAI_Alternate>().PlayerDetected();
                        PoliceHitFelony(isGun);
                        hittedOnced = true;
                    }
                }
            }
            else if (NPCType == NpcType.Friendly)
            {
                // A friendly NPC with a pedestrian controller starts its escape coroutine, whose
                // first frame already runs, and then switches to the Apologize state with Panic
                // set.
                if (op)
                {
                    StartCoroutine("PedestrianPointEscape", op.currentNode.transform);
                    if (hittedOnced == false)
                    {
                        if (GameObject.Find("Police_fs(Clone)") && allowFelony == true)
                        {
                            GameObject.Find("Police_fs(Clone)").GetComponent<EnemyAI_Alternate>().PlayerDetected();
                            PoliceHitFelony(isGun);
                            hittedOnced = true;
                        }
                    }
                    animator.SetBool("Panic", true);
                    animator.Play("Apologize");
                    panicOnced = true;
                }
            }
            else if (NPCType == NpcType.Police)
            {
                // Hitting a police NPC makes it chase and raises heat once, since both flags are
                // cleared or set after the first time.
                if (allowFelony==true && hittedOnced == false)
                {
                    PlayerDetected();
                    PoliceHitFelony(isGun);
                    hittedOnced = true;
                }
            }

            inAttack = false;
        }
        else
        {
            // Lethal branch: stops audio, attack coroutines and the weapon's FireW coroutine, then
            // runs the kill bookkeeping once and the teardown on every lethal call.
            audioSource.Stop();

            animator.ResetTrigger("Fire");
            animator.SetBool("Aim", false);
            animator.SetBool("CustomWalk", false);
            animator.SetFloat("Forward", 0f);

            animator.ResetTrigger("GetHit");
            StopCoroutine("StartShooting");
            StopCoroutine("StartMeleeAttack");
            StopCoroutine("StartPunching");

            rangedWeapons.StopCoroutine("FireW");
            hitting = false;
            hm.health = 0;
            // Later lethal calls, such as a car hit on a corpse, skip the counters, events and
            // spawns below but repeat the teardown.
            if (isDead == false)
            {
                isDead = true;
                gameObject.tag = "Untagged";
                // Only the lethal hit fails the level. LevelFailed starts with a 1 s argument.
                if (levelFailIfKilled)
                {
                    gameManager.StartCoroutine("LevelFailed", 1);
                }
                // Only NPCs with a pedestrian controller are counted in currentPedestrians, and
                // scene-specific ones are not.
                if (op && op.isSM_Specific == false)
                {
                    // Only pedestrians that are not scene-specific leave the world pedestrian
                    // count.
                    gameManager.wm.currentPedestrians--;
                }
                if (NPCType == NpcType.Police)
                {
                    if (gameManager.fs._PoliceMenBehindTony.Contains(this))
                    {
                        gameManager.fs.RemoveThisPoliceMan(this);
                    }
                    // The police count never goes below zero.
                    if (gameManager.wm.currentPoliceNPC > 0)
                    {
                        gameManager.wm.currentPoliceNPC--;
                    }
                    PoliceDeathFelony();
                    if (GameObject.Find("Police_fs(Clone)"))
                    {
                        GameObject.Find("Police_fs(Clone)").GetComponent<EnemyAI_Alternate>().PlayerDetected();
                    }
                }
                else
                {
                    // Killing anyone but police also brings in the felony police unit and raises
                    // heat, without the allowFelony check used for hits.
                    if (GameObject.Find("Police_fs(Clone)"))
                    {
                        GameObject.Find("Police_fs(Clone)").GetComponent<EnemyAI_Alternate>().PlayerDetected();
                        PoliceHitFelony(isGun);
                    }
                }

                // The enemiesDefeated comparisons below run after this call, so they see the
                // mission state after this death.
                if (incrementEnemiesKilled == true)
                {
                    gameManager.EnemyKilled();
                }
                Debug.Log(incrementEnemiesKilled +" : incrementEnemiesKilled");

                //////////// Instantiate Object On Killed ////////////
                for (int i = 0; i < instantiateObject.Length; i++)
                {
                    // Mission entries are indexed by currentActiveLevel - 1, so level 0 skips
                    // every mission-based spawn and event. Example: level 3 reads allMissions[2].
                    if (instantiateAfter[i] == EnableAfter.AllEnemiesKilled && GameManager.currentActiveLevel>0)
                    {
                        if (gameManager.allMissions[GameManager.currentActiveLevel-1].enemiesDefeated == gameManager.allMissions[GameManager.currentActiveLevel-1].levelEnemies)
                        {
                            GameObject spawned = Instantiate(instantiateObject[i].gameObject);
                            spawned.transform.position = new Vector3(_transform.position.x, _transform.position.y + 1f, _transform.position.z);
                            spawned.SetActive(true);
                        }
                    }
                    else if (instantiateAfter[i] == EnableAfter.NumberOfEnemies && GameManager.currentActiveLevel > 0)
                    {
                        // Fires only when enemiesDefeated exactly equals
                        // InstantiateAfter_NoKilled[i], so a count that is passed over never
                        // spawns.
                        if (gameManager.allMissions[GameManager.currentActiveLevel - 1].enemiesDefeated == InstantiateAfter_NoKilled[i])
                        {
                            GameObject spawned = Instantiate(instantiateObject[i].gameObject);
                            spawned.transform.position = new Vector3(_transform.position.x, _transform.position.y + 1f, _transform.position.z);
                            spawned.SetActive(true);
                        }
                    }
                    else if (instantiateAfter[i] == EnableAfter.ThisEnemyKilled)
                    {
                        GameObject spawned = Instantiate(instantiateObject[i].gameObject);
                        // ThisEnemyKilled spawns at world height 0.5 under the NPC; the other
                        // cases spawn 1 unit above its position.
                        spawned.transform.position = new Vector3(_transform.position.x, 0.5f, _transform.position.z);
                        spawned.SetActive(true);
                    }
                }


                if (GameManager.currentActiveLevel > 0 && gameManager.allMissions[GameManager.currentActiveLevel-1].enemiesDefeated == gameManager.allMissions[GameManager.currentActiveLevel-1].levelEnemies)
                {
                    AllKilled.Invoke();
                }
                // NoOfKilled fires only on the exact kill count NoKilled; ThisKilled below fires
                // on every death.
                if (GameManager.currentActiveLevel > 0 && gameManager.allMissions[GameManager.currentActiveLevel-1].enemiesDefeated == NoKilled)
                {
                    Debug.Log("invoked no of killed executed");
                    NoOfKilled.Invoke();
                }
                else
                {
                    Debug.Log("yaha wrong hwa hai");
                }

                ThisKilled.Invoke();


                /// Update Summary Point
                if (UpdateSummaryPoint)
                {
                    gameManager.SummaryPointUpdate(SummaryPoint);
                }
            }
            // Turns off the forearm colliders and hit checker and hides the right forearm's first
            // child, so the corpse cannot deal melee hits.
            rightforearm.GetComponent<Collider>().enabled = false;
            rightforearm.GetComponent<HitCheck>().enabled = false;
            rightforearm.transform.GetChild(0).gameObject.SetActive(false);
            leftforearm.GetComponent<Collider>().enabled = false;

            animator.SetBool("Dead", true);

            if (cacheRigibody)
            {
                cacheRigibody.isKinematic = true;
            }

            // Drops the NPC to local height 0 so the corpse rests at its parent's level.
            _transform.localPosition = new Vector3(_transform.localPosition.x, 0f, _transform.localPosition.z);

            if (op)
            {
                op.currentSpeed = 0f;
                op.enabled = false;
            }
            if (GetComponent<RunCirclesNavMesh>())
            {
                GetComponent<RunCirclesNavMesh>().enabled = false;
            }
            if (aicc)
            {
                aicc.enabled = false;
            }
            if (nma)
            {
                nma.speed = 0f;
            }
            if (GetComponent<CapsuleCollider>() && WillDieOnGround == true)
            {
                GetComponent<CapsuleCollider>().enabled = false;
            }
            if (GetComponent<EnemyAI_Alternate>() && WillDieOnGround == true)
            {
                // Disabling this component runs OnDisable, which removes it from the update
                // registry, so OnUpdate stops for the corpse.
                enabled = false;
            }
            if (nma && WillDieOnGround == true)
            {
                nma.enabled = false;
            }
            if (aicc.character)
            {
                aicc.character.enabled = false;
            }
            if (_transform.GetComponentInChildren<DetectingObstacles>())
            {
                _transform.GetComponentInChildren<DetectingObstacles>().gameObject.SetActive(false);
            }
            sprites = _transform.GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer sprite in sprites)
            {
                // Only children named exactly radarSprite are hidden, which removes the corpse's
                // marker; other sprites stay visible.
                if (sprite.transform.name == "radarSprite")
                {
                    sprite.gameObject.SetActive(false);
                }
            }

            StopAllCoroutines();
            // Invoke is not a coroutine, so the StopAllCoroutines above does not cancel this 8 s
            // deactivation.
            Invoke("Disable", 8f);
        }

        // Runs for hits and deaths alike; with Killed only a call after isDead is set alerts
        // anyone.
        if (!partnersAlerted)
        {
            AlertPartners();
        }
    }


    /// <summary>
    /// Raises heat only below the maximum: by 1 for hand-to-hand or melee, by 2 for guns. Example:
    /// heat 1 of max 3 becomes 3 after a gun hit. allowFelony is cleared only when heat was raised.
    /// </summary>
    public void PoliceHitFelony(bool isGun)
    {
        if (gameManager.fs.current_heatLevel < gameManager.fs.max_HeatLevel)
        {
            if (isGun == false)
            {
                gameManager.fs.IncreaseHeatLevel(1f);
            }
            else if (isGun == true)
            {
                gameManager.fs.IncreaseHeatLevel(2f);
            }
            allowFelony = false;
        }
    }
    /// <summary>
    /// A police death adds 2 heat below the maximum and blocks this NPC's later felony steps.
    /// </summary>
    public void PoliceDeathFelony()
    {
        if (gameManager.fs.current_heatLevel < gameManager.fs.max_HeatLevel)
        {
            gameManager.fs.IncreaseHeatLevel(2f);
            hittedOnced = true;
            allowFelony = false;
        }
    }
    /// <summary>
    /// Arms a newly spawned police NPC by heat level: exactly 1 gives melee, 2 or more gives
    /// ranged. Any heat above 0, such as 0.5, keeps the configured attack type but still starts the
    /// chase with vision off.
    /// </summary>
    public void PoliceSpawnCheck()
    {
        /// Score set on spawn
        if (gameManager.fs.current_heatLevel > 0)
        {
            if (gameManager.fs.current_heatLevel == 1f)
            {
                Current_Attack_Type = ATTACK_TYPE.MeleeWeapon;
            }
            else if (gameManager.fs.current_heatLevel >= 2f)
            {
                Current_Attack_Type = ATTACK_TYPE.RangedWeapon;
            }
            EnemyVision.SetActive(false);            
            PlayerDetected();
        }
    }
    public void CallGetHitFromAnimator()
    {
        // Passes 1000 damage with no ground blood and no gun felony, enough for a lethal hit when
        // health is 1000 or less.
        GetHit(1000, false,false);
    }
    public void Disable()
    {
        // Deactivating the GameObject also stops anything still running on it.
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Runs the checks once for every configured tag the collider matches; a tag listed twice runs
    /// them twice. A lethal car hit applies full maxHealth damage, plays the car clip, shows car
    /// blood and turns the capsule collider off.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        for (int i = 0; i < OnCollsionHit_Tags.Length; i++)
        {
            if (col.gameObject.CompareTag(OnCollsionHit_Tags[i]))
            {
                // First clause: a Pedestrian-tagged NPC hit by a PlayerCar that is AI-driven or
                // not being driven. Second: any car driven by the player. Example: an AI car that
                // is driving hits an untagged NPC; both clauses fail and the else branch below
                // kills it.
                if ((CompareTag("Pedestrian") && col.CompareTag("PlayerCar") && (col.GetComponentInParent<CarScript>().isAI == true || col.GetComponentInParent<CarScript>().isDriving == false))
                    || (col.GetComponentInParent<CarScript>().isDriving == true && col.GetComponentInParent<CarScript>().isAI == false))
                {
                    GetHit(hm.maxHealth, true, false);
                    audioSource.PlayOneShot(getHitAudio[1]);
                    carHitBlood.gameObject.SetActive(true);
                    GetComponent<CapsuleCollider>().enabled = false;
                }
                else
                {
                    if (isProstitute)
                    {
                        // Checks the speed of the car's rigidbody; 2 or less only stops the
                        // pedestrian controller, and continue skips the lethal check for this tag.
                        if (col.GetComponentInParent<Rigidbody>().velocity.magnitude <= 2)
                        {
                            op.StopYourself();
                            continue;
                        }
                    }

                    // Catches driving PlayerCar contacts not matched above, such as AI-driven cars
                    // hitting NPCs without the Pedestrian tag.
                    if (col.CompareTag("PlayerCar") && col.GetComponentInParent<CarScript>().isDriving == true)
                    {
                        GetHit(hm.maxHealth, true, false);
                        audioSource.PlayOneShot(getHitAudio[1]);
                        carHitBlood.gameObject.SetActive(true);
                        GetComponent<CapsuleCollider>().enabled = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Turns vision on for enemy mode and shows the health bar unless the game is in video mode;
    /// with false both are hidden.
    /// </summary>
    public void ActivateEnemyMode(bool isEnemy)
    {
        if (isEnemy == true)
        {
            EnemyVision.SetActive(true);
            if (gameManager.GameVideoMode == false)
            {
                HealthBarRoot.SetActive(true);
            }
            else
            {
                HealthBarRoot.SetActive(false);
            }
        }
        else
        {
            EnemyVision.SetActive(false);
            HealthBarRoot.SetActive(false);
        }
    }

}
