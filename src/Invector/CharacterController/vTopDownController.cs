/*
 * Drives a top-down character from player input and passes the result to inherited motor and
 * animator state. Update follows one touch on the right touch pad and turns its drag into MouseX
 * and MouseY. LateUpdate calls InputHandle, which rotates the camera, fills the inherited `input`
 * vector and sets sprint and strafe flags, and it also checks the fast-forward state. FixedUpdate
 * then runs UpdateMotor and UpdateAnimator on whatever LateUpdate last wrote. Trigger callbacks
 * show weapon pickup prompts and handle ladder exits, and the public Set methods at the end
 * forward calls to base-class animation routines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.EventSystems;

namespace Invector.CharacterController
{
    /// <summary>
    /// Fields such as input, strafing, canSprint, actions, hud and tpCamera are not declared here;
    /// they come from the base class chain and are shared with it.
    /// </summary>
    public class vTopDownController : vThirdPersonAnimator
    {
        /// <summary>
        /// Used only when inputType is CrossPlatformInput. True reads the on-screen joystick; false
        /// reads the legacy Input "Horizontal"/"Vertical" axes instead.
        /// </summary>
        public bool receiveLeftStickInput = true;
        private static vTopDownController _instance;
        public vTopDownController() { }
        /// <summary>
        /// Lazy lookup: on first access the scene is searched with FindObjectOfType and the result
        /// is cached. Unity's overloaded null check also treats a destroyed instance as null, so a
        /// new search runs then. If no controller exists the getter returns null and searches again
        /// on the next access.
        /// </summary>
        public static vTopDownController instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<vTopDownController>();
                }
                
                return _instance;
            }
        }
        [Header("--- Topdown Input Type ---")]
        public GameplayInputStyle gameplayInputStyle = GameplayInputStyle.DirectionalInput;                       // this is an example of how to change the player input, you can create other methods to control the character, 
        public int yAxisInvertMultiplier = 1;
        /// <summary>
        /// Multiplies the touch deltaPosition, which is measured in pixels per frame. For example,
        /// a 12-pixel horizontal drag with sensitivityX 0.5 gives MouseX 6.
        /// </summary>
        public float sensitivityX = 1f;
        public float sensitivityY = 1f;
        /// <summary>
        /// Written in Update and read by CameraInput on Android and iPhone builds. Update resets
        /// both to zero whenever the right touch pad is not being tracked.
        /// </summary>
        public float MouseX { get; private set; }
        public float MouseY { get; private set; }
        /// <summary>
        /// Edge latch shared by PickUpMeleeWeaponInput and DropWeaponInput. A held button or axis
        /// equips or drops only once, and the latch resets on button release or when the axis
        /// returns to exactly zero. One latch covers both the left and the right input.
        /// </summary>
        private bool isAxisInUse = false;
        public enum GameplayInputStyle { ClickAndMove, DirectionalInput };                                         // different ways to control the character                                                                                   

        /// <summary>
        /// Read through GetAxis("Horizontal") and GetAxis("Vertical") in LateUpdate and
        /// ControllerInput. It must be assigned before cross-platform stick input or the
        /// fast-forward check runs.
        /// </summary>
        public TouchController joystick;

        /// <summary>
        /// Shown when the joystick reaches full forward. It is hidden 0.33 seconds after the stick
        /// drops back, through FalsingFastfwdButton.
        /// </summary>
        public GameObject _tempbutton;

        private void Awake()
        {
            // CameraInput reads ps.gm.viewType every frame, so a PlayerScript must sit on the same
            // GameObject.
            ps = GetComponent<PlayerScript>();
        }
        private float _fixy;
        public Canvas _canvas;

        /// <summary>
        /// Joystick axes captured on the frame the stick first reaches full forward while
        /// _tempbutton is hidden. They are replayed as the movement direction while _boooTaiz is
        /// set.
        /// </summary>
        private float _f_Xaxisval, _f_Yaxisval;

        void Start()
        {
            // Init is inherited. Start runs before this object's first FixedUpdate, so whatever
            // Init prepares is ready before UpdateMotor first runs.
            Init();
            // Both components are looked up on this same GameObject. The UI raycast in LateUpdate
            // builds its PointerEventData from m_EventSystem but performs the raycast through
            // EventSystem.current.
            m_Raycaster = GetComponent<GraphicRaycaster>();
            m_EventSystem = GetComponent<EventSystem>();
        }

        /// <summary>
        /// Runs at the physics rate and consumes the input and flags that LateUpdate wrote during
        /// the previous rendered frame.
        /// </summary>
        void FixedUpdate()
        {
            UpdateMotor();                                                                                  // controls the camera
            UpdateAnimator();                                                                               // control the character animations
        }
        /// <summary>
        /// Fast-forward state. BohotTaizBhagoo sets it, and LateUpdate clears it as soon as the
        /// joystick moves on either axis. While it is set, ControllerInput replaces the stick with
        /// the stored axes and forces canSprint on.
        /// </summary>
        public bool _boooTaiz;
                                                                                          // handle camera and controller input
        void LateUpdate()
        {
            // InputHandle runs before the clear below. On the frame the stick moves, the stored
            // direction and canSprint true are therefore used once more; then the flag and
            // canSprint are cleared, and the stick takes over on the next frame.
            InputHandle();                                                                                  // handle input from controllers
            if (_boooTaiz)
            {
                // Taken together, the four comparisons mean "either axis is non-zero"; a stick
                // exactly at rest leaves fast-forward on.
                if (joystick.GetAxis("Horizontal") > 0f || joystick.GetAxis("Vertical") > 0f || joystick.GetAxis("Horizontal") < 0f || joystick.GetAxis("Vertical") < 0f)
                {
                    _boooTaiz = false;
                    canSprint = false;
                }                
            }

            // Fires on release of the left mouse button; on mobile this also covers a touch
            // release, because Unity simulates the mouse from touches by default. Every UI element
            // under the pointer is tested, and any hit named "fastForwarder" turns fast-forward
            // on. Several hits with that name just set the same flag again.
            if (Input.GetMouseButtonUp(0))
            {
                m_PointerEventData = new PointerEventData(m_EventSystem);
                m_PointerEventData.position = Input.mousePosition;
                List<RaycastResult> results = new List<RaycastResult>();
                EventSystem.current.RaycastAll(m_PointerEventData, results);
                foreach (RaycastResult result in results)
                {
                    if (result.gameObject.name == "fastForwarder")
                    {
                        BohotTaizBhagoo();
                    }
                }
            }
        }

        /// <summary>
        /// Waits 0.33 seconds and then deactivates _tempbutton. ControllerInput starts it by name
        /// on every frame the button is active and the stick is below full forward, so several
        /// copies can be waiting at once. Each copy only hides the button, including when the stick
        /// has meanwhile returned to full forward.
        /// </summary>
        IEnumerator FalsingFastfwdButton()
        {
            yield return new WaitForSeconds(.33f);

            _tempbutton.SetActive(false);
        }

        /// <summary>
        /// Only sets the flag. The stored direction takes effect in ControllerInput on the next
        /// InputHandle.
        /// </summary>
        public void BohotTaizBhagoo()
        {
            _boooTaiz = true;
        }

        /// <summary>
        /// Toggled by WalkRun. When true, joystick axes are divided by 2.2 (full stick gives about
        /// 0.45), and both fast-forward and the full-forward capture are skipped.
        /// </summary>
        public bool isWalkOnly;
        /// <summary>
        /// Receives the ground point from the click-to-move raycast in ControllerInput; it is
        /// reused every frame.
        /// </summary>
        RaycastHit hit;
        private GraphicRaycaster m_Raycaster;
        private PointerEventData m_PointerEventData;
        private EventSystem m_EventSystem;


        [HideInInspector]
        public TopDownCursor topDownCursor;

        /// <summary>
        /// canGetXY is true while a right-touch-pad finger is being followed. mouseTouchId is the
        /// fingerId of that touch.
        /// </summary>
        private bool canGetXY;
        private int mouseTouchId;
        private PlayerScript ps;

        /// <summary>
        /// Tracking starts when at least one touch exists, the pad is held and nothing is tracked
        /// yet. The first touch in the Began phase this frame supplies the finger id. canGetXY is
        /// set before that search, so if no touch began this frame the previous mouseTouchId
        /// (initially 0) is kept.
        /// </summary>
        void Update()
        {
            if (Input.touchCount > 0 && !canGetXY && CrossPlatformInputManager.GetButton("RightTouchPad"))
            {
                canGetXY = true;

                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    if (touch.phase == TouchPhase.Began)
                    {
                        mouseTouchId = Input.GetTouch(i).fingerId;
                        break;
                    }
                }
            }

            // On release the flag drops in this same Update, so the else branch below zeroes
            // MouseX and MouseY immediately.
            if (CrossPlatformInputManager.GetButtonUp("RightTouchPad"))
            {
                canGetXY = false;
            }

            if (canGetXY)
            {
                // Uses the tracked finger's per-frame delta. If no current touch has that
                // fingerId, MouseX and MouseY keep the values from the last frame they were set.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch myTouch = Input.GetTouch(i);

                    if (myTouch.fingerId == mouseTouchId)
                    {
                        MouseX = Input.GetTouch(i).deltaPosition.x * sensitivityX;
                        MouseY = Input.GetTouch(i).deltaPosition.y * sensitivityY;
                        break;
                    }
                }
            }
            else
            {
                MouseX = 0;
                MouseY = 0;
            }
        }

        /// <summary>
        /// Camera input and rotation always run, even while movement is locked. Movement, attack,
        /// sprint and strafe input run only when neither lockMovement nor ragdolled is set;
        /// otherwise LockPlayer clears the movement state. ControllerInput runs before SprintInput,
        /// so a canSprint set by fast-forward can be cancelled by SprintInput in the same frame.
        /// </summary>
        void InputHandle()
        {
            CameraInput();                                                                                      // update the Camera variables with the inputs from a script that handle the camera input

            if (!lockMovement && !ragdolled)
            {
                ControllerInput();                                                                              // update the input from a script that handle the character input
                AttackInput();                                                                                  // update the input from a script that handle attack input
                SprintInput();                                                                                  // update the input from a script that handle sprint input

                StrafeInput();
            }
            else
            {
                LockPlayer();
            }
        }

        void ControlCameraState()                                                                          // control the camera state acording to the input
        {
            tpCamera.ChangeState("Default", true);
        }
                                        
        /// <summary>
        /// Rotates only while strafing with no action, no movement lock and no dragged box. A lock
        /// target first turns the character toward the target's yaw; then, outside an attack, it is
        /// turned again toward the camera yaw from that result. Both slerps use Time.fixedDeltaTime
        /// even though this runs from LateUpdate: with freeRotationSpeed 10 and a step of 0.02,
        /// each call covers 20% of the remaining angle.
        /// </summary>
        protected override void RotateWithCamera()
        {
            if (strafing && !this.actions && !lockMovement && draggableBox == null)
            {
                if (tpCamera != null && tpCamera.lockTarget)                                                // lock into target if have a lockOn if Strafing (free directional)
                {
                    // Only the yaw of the look rotation is kept; pitch and roll stay at the
                    // character's current values.
                    Quaternion rot = Quaternion.LookRotation(tpCamera.lockTarget.position - transform.position);
                    var newDirection = Quaternion.Euler(transform.eulerAngles.x, rot.eulerAngles.y, transform.eulerAngles.z);
                    this.transform.rotation = Quaternion.Slerp(transform.rotation, newDirection, freeRotationSpeed * Time.fixedDeltaTime);
                }

                if (!inAttack)
                {
                    // The signed short turn from the character's yaw to the camera's, -180 to 180.
                    // Only its sign is used, to choose which side flag must allow the turn.
                    float angleCameraToChar = Mathf.DeltaAngle(transform.eulerAngles.y, cameraTransform.eulerAngles.y);
                    // newY starts at the current yaw, so the turn is a no-op when the side flag
                    // forbids it or the angle is exactly 0. Example: character at 350 and camera
                    // at 10 gives +20, so canMoveRight decides; character at 10 and camera at 350
                    // gives -20, so canMoveLeft decides.
                    float newY = transform.eulerAngles.y;

                    // rotate the transform with the input values                                           // transform X == cameraDirection
                    if (angleCameraToChar < 0f && canMoveLeft)
                    {
                        newY = cameraTransform.eulerAngles.y;
                    }
                    else if (angleCameraToChar > 0f && canMoveRight)
                    {
                        newY = cameraTransform.eulerAngles.y;
                    }
                    Quaternion newDirectionY = Quaternion.Euler(transform.eulerAngles.x, newY, transform.eulerAngles.z);

                    this.transform.rotation = Quaternion.Slerp(transform.rotation, newDirectionY, draggableBox != null ? draggableBox.box.cameraSmoothRotation * Time.fixedDeltaTime : freeRotationSpeed * Time.fixedDeltaTime);
                }
            }
        }

        /// <summary>
        /// Writes this.input, with x as sideways and y as forward. Each style fills it differently,
        /// and an inputType that matches no branch leaves a zero vector.
        /// </summary>
        private void ControllerInput()
        {
            if (gameplayInputStyle == GameplayInputStyle.ClickAndMove)                                                       // check the gameplayinputStyle to Direction Input, A new way to move 
            {
                if (topDownCursor == null)
                {
                    // Needs a prefab named TopDownCursor under a Resources folder with a
                    // TopDownCursor component, or the lines that follow fail.
                    GameObject cursorCaller = Instantiate(Resources.Load("TopDownCursor"), transform.position, Quaternion.identity) as GameObject;
                    topDownCursor = cursorCaller.GetComponent<TopDownCursor>();
                }

                // The direction is taken before the cursor is moved this frame, so a new click
                // steers the character from the next frame on. It is a world-space XZ direction
                // that is fed straight into input.
                Vector3 dir = (topDownCursor.transform.position - transform.position).normalized;

                //check mouseButtonDown
                if (Input.GetMouseButton(0) && Physics.Raycast(tpCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity))
                {
                    topDownCursor.Enable();
                    topDownCursor.transform.position = hit.point;
                }

                // Near decides arrival. While far, input eases toward the direction by
                // freeRotationSpeed*deltaTime per frame (10 * 0.016 = 0.16). On arrival the cursor
                // is hidden and input decays toward zero by 20*deltaTime, about 0.32 per frame at
                // 60 fps.
                if (!topDownCursor.Near(transform.position))
                    input = Vector2.Lerp(input, new Vector2(dir.x, dir.z), freeRotationSpeed * Time.deltaTime);
                else
                {
                    topDownCursor.Disable();
                    input = Vector2.Lerp(input, Vector3.zero, 20 * Time.deltaTime);
                }
            }

            else if (gameplayInputStyle == GameplayInputStyle.DirectionalInput)                                  // check the gameplayinputStyle to Direction Input, A normal wow/isometric movement style
            {

                // Starts at zero so any path that assigns nothing produces no movement.
                Vector2 directionalInput = Vector2.zero;

                // update the input with the correct input (Cross Platform or get button input)
                
                if (inputType == vThirdPersonInput.InputType.CrossPlatformInput)
                {
                    if (receiveLeftStickInput)
                    {
                        if (isWalkOnly)
                        {
                            // Example: a full forward stick (0, 1) becomes (0, 0.4545). That is
                            // still above SprintInput's 0.1 squared-magnitude threshold.
                            directionalInput = new Vector2(joystick.GetAxis("Horizontal") / 2.2f, joystick.GetAxis("Vertical") / 2.2f);
                        }
                        else
                        {
                            // Fast-forward ignores the current stick entirely and forces canSprint
                            // on each frame it applies.
                            if (_boooTaiz)
                            {
                                directionalInput = new Vector2(_f_Xaxisval, _f_Yaxisval);
                                canSprint = true;
                            }
                            else
                            directionalInput = new Vector2(joystick.GetAxis("Horizontal"), joystick.GetAxis("Vertical"));

                            // The threshold of 0.99 treats a fully pushed stick as forward. The
                            // capture happens only while _tempbutton is inactive in the hierarchy,
                            // so the stored pair comes from the first qualifying frame; for
                            // example, (0.1, 0.995) is stored and later replayed unchanged.
                            if (joystick.GetAxis("Vertical") >= .99f)
                            {
                                if (!_tempbutton.activeInHierarchy)
                                {
                                    _f_Xaxisval = joystick.GetAxis("Horizontal");
                                    _f_Yaxisval = joystick.GetAxis("Vertical");
                                    

                                    _tempbutton.SetActive(true);

                                    Vector2 pos;

                                    RectTransformUtility.ScreenPointToLocalPointInRectangle(_canvas.transform as RectTransform, Input.mousePosition, _canvas.worldCamera, out pos);
                                }
                            
                            }
                            else
                            {
                                // The stick has dropped below full forward while the button shows,
                                // so it is hidden after the coroutine's delay.
                                if (_tempbutton.activeSelf)
                                {
                                    StartCoroutine("FalsingFastfwdButton");
                                }
                            }
                        }
                    }
                    else
                        directionalInput = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
                }
                else if (inputType == vThirdPersonInput.InputType.MouseKeyboard)
                {
                    directionalInput = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
                }
                else if (inputType == vThirdPersonInput.InputType.Controler)
                {
                    // The dead zone is removed and the remaining range is stretched back to 0..1
                    // along the same direction. A magnitude of 0.625 becomes (0.625 - 0.25) / 0.75
                    // = 0.5, a magnitude of 1 stays 1, and anything under 0.25 becomes zero.
                    var deadZone = 0.25f;
                    // remove the deadzone and gives the rest of it back to the stick, so you receive a value from 0 input to 1 input
                    directionalInput = new Vector2(Input.GetAxis("LeftAnalogHorizontal"), Input.GetAxis("LeftAnalogVertical"));
                    if (directionalInput.magnitude < deadZone)                                               // check if the input is in the deadzone (ignore the input)
                        directionalInput = new Vector2(0f, 0f);
                    else
                        directionalInput = directionalInput.normalized * ((directionalInput.magnitude - deadZone) / (1 - deadZone));
                }

                // update the velocity by the input
                if (draggableBox != null)
                {
                    // calculate the local directional input by the camera direction multiplied by the input
                    var localDirectionalInput = transform.InverseTransformDirection(new Vector3(directionalInput.x, 0, directionalInput.y));
                    // Converts the world direction into the character's local space. Example: with
                    // the character yawed 90 degrees, forward input (0, 1) becomes world (0, 0,
                    // 1), which gives local input (-1, 0).
                    this.input = new Vector2(localDirectionalInput.x, localDirectionalInput.z);

                }
                else
                {
                    this.input = directionalInput;
                }
                
            }
        }
        // CAMERA INPUT
        private void CameraInput()
        {                        
            // CrossPlatform Input
            // inputs will not work if active Debug on the Console, touch the screen and all buttons will get stuck
            if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
            {
                tpCamera.RotateCamera(MouseX, MouseY);
            }

            // Keyboard and Xbox Input 
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                tpCamera.RotateCamera(CrossPlatformInputManager.GetAxis("Mouse X"), CrossPlatformInputManager.GetAxis("Mouse Y"));
            }

            //change camera positive = topDown
            if (ps.gm.viewType != GameManager.ViewType.FPS)
                RotateWithCamera();
        }
        // SPRINT INPUT
        private void SprintInput()
		{
            // Nothing happens unless the sprint action is enabled. A press toggles canSprint only
            // when stamina is above 0 and input.sqrMagnitude is above 0.1 (a stick magnitude above
            // about 0.316), and only while grounded and not crouched. A cross-platform press also
            // clears strafing, even when the toggle itself is refused.
            if (!this.actionsController.Sprint.use)
                return;

            string key = actionsController.Sprint.input.ToString();

            if (inputType == vThirdPersonInput.InputType.CrossPlatformInput)
            {                                          
                if (CrossPlatformInputManager.GetButtonDown(key) && currentStamina > 0 && input.sqrMagnitude > 0.1f)
                {
                    strafing = false;
                    if (onGround && !crouch)
                        canSprint = !canSprint;
                }

                else if (currentStamina <= 0 || input.sqrMagnitude < 0.1f || actions)
                    canSprint = false;                
            }
            else if (Input.GetButtonDown(key) && currentStamina > 0 && input.sqrMagnitude > 0.1f)
            {
                if (onGround && !crouch)
                    canSprint = !canSprint;
            }
            else if (currentStamina <= 0 || input.sqrMagnitude < 0.1f || actions)
                canSprint = false;
        }
        // CROUCH INPUT
        private void CrouchInput()
		{
            // Runs only when the animator's "Swim" float is 0 and the PlayerScript is not in a
            // dynamic action. autoCrouch forces crouch on. In hold mode, crouch follows the button
            // while grounded; in toggle mode, each press flips it while grounded. The keyboard and
            // controller paths also require no action.
            if (this.animator.GetFloat("Swim") == 0 && !this.GetComponent<PlayerScript>().inDynamicAction)
            {
                if (!this.actionsController.Crouch.use)
                    return;

                string key = actionsController.Crouch.input.ToString();

                if (autoCrouch)
                    crouch = true;
                else if (actionsController.Crouch.pressToCrouch)
                {
                    if (inputType == vThirdPersonInput.InputType.CrossPlatformInput)
                        crouch = CrossPlatformInputManager.GetButton(key) && onGround;
                    else
                        crouch = Input.GetButton(key) && onGround && !actions;
                }                
                else if (inputType == vThirdPersonInput.InputType.CrossPlatformInput)
                {                                        
                    if (CrossPlatformInputManager.GetButtonDown(key) && onGround)
                        crouch = !crouch;
                }
                else if (Input.GetButtonDown(key) && onGround && !actions)
                    crouch = !crouch;
            }
		}
        // JUMP INPUT
        private void JumpInput()
        {
            // Stamina must be strictly above the jump cost; for example, stamina 20 with cost 20
            // cannot jump. A successful press sets jump, deducts the cost and applies the recovery
            // delay.
            if (!this.actionsController.Jump.use)
                return;

            // conditions to do this action
            string key = actionsController.Jump.input.ToString();
            var hasStamina = currentStamina > actionsController.Jump.staminaCost;
            bool jumpConditions = !crouch && onGround && !actions && hasStamina && !inAttack && !jump && !isJumping;
            // trigger jump behaviour
            if (inputType == vThirdPersonInput.InputType.CrossPlatformInput)
            {
                if (CrossPlatformInputManager.GetButtonDown(key))
                    if (jumpConditions)
                    {
                        jump = true;
                        ReduceStamina(actionsController.Jump.staminaCost, false);
                        recoveryDelay = actionsController.Jump.recoveryDelay;
                    }
            }
            else if (Input.GetButtonDown(key))
            {
                // trigger jump behaviour
                if (jumpConditions)
                {
                    jump = true;
                    ReduceStamina(actionsController.Jump.staminaCost, false);
                    recoveryDelay = actionsController.Jump.recoveryDelay;
                }
            }
        }
        // STRAFE INPUT
        private void StrafeInput()
        {
            // Toggling is refused when locomotion is OnlyFree or an action is playing. The
            // animator's Direction float is reset to 0 before strafing flips.
            if (!this.actionsController.Strafe.use)
                return;

            string key = actionsController.Strafe.input.ToString();
            if (!this.locomotionType.Equals(vThirdPersonMotor.LocomotionType.OnlyFree))
            {
                if (inputType == vThirdPersonInput.InputType.CrossPlatformInput)
                {
                    if (CrossPlatformInputManager.GetButtonDown(key) && !this.actions)
                    {                                                
                        animator.SetFloat("Direction", 0f);
                        strafing = !strafing;
                        
                    }
                }
                else if (Input.GetButtonDown(key) && !this.actions)
                {
                    animator.SetFloat("Direction", 0f);
                    strafing = !strafing;
                }
            }
        }
        // ROLL INPUT
        private void RollInput()
        {
            // Calls the inherited Rolling only when the roll button goes down and no roll is
            // already in progress.
            if (!this.actionsController.Roll.use)
                return;

            string key = actionsController.Roll.input.ToString();
            if (inputType == vThirdPersonInput.InputType.CrossPlatformInput)
            {
                if (CrossPlatformInputManager.GetButtonDown(key) && !isRolling)
                {
                    Rolling();
                }
            }
            else if (Input.GetButtonDown(key) && !isRolling)
            {
                Rolling();
            }
        }
        // LADDER INPUT
        private void ExitLadderInput(GameObject other)
        {
            // Called for each collider in OnTriggerStay. The bottom exit fires on "B" or when
            // moving down with speed at or below -0.05, unless entering from the bottom. The top
            // exit fires only when moving up with speed at or above 0.05 and not entering from the
            // top, so speeds between -0.05 and 0.05 exit neither way.
            if (other.gameObject.CompareTag("ExitLadderBottom") && usingLadder)
            {
                if (inputType == vThirdPersonInput.InputType.CrossPlatformInput)
                {                                   
                    if (CrossPlatformInputManager.GetButtonDown("B") || (speed <= -0.05f && !enterLadderBottom))
                        exitLadderBottom = true;
                }
                else if (Input.GetButtonDown("B") || (speed <= -0.05f && !enterLadderBottom))
                {
                    exitLadderBottom = true;
                }
            }

            if (other.gameObject.CompareTag("ExitLadderTop") && usingLadder && !enterLadderTop && speed >= 0.05f)
            {
                exitLadderTop = true;
            }
        }
        // INTERACT INPUT
        private void InteractInput()
		{
            if (!this.actionsController.Interact.use)
                return;

            // get the keycode of the input in character generic input inspector
            string key = actionsController.Interact.input.ToString();
            string dragBoxKey = actionsController.DragBox.input.ToString();
            // return a gameobject with the tag of action (on triggerDetector), ex.: ClimbUP, StepUp
            var actionObject = CheckActionObject();
            if (actionObject != null)                                                                           // check if the gameobject is not null
            {
                try
                {
                    // check the tag of the actionObject
                    if (actionObject.CompareTag("ClimbUp"))                                                 // check the CLimbUp tag
                    {
                        // action input
                        ActionInput(actionObject, ref this.climbUp, key);

                        // call the box draging if the action isn't climb
                        CheckForDraggableObject(actionObject, dragBoxKey);
                    }
                    else if (actionObject.CompareTag("StepUp"))                                             // check the StepUP tag
                    {
                        ActionInput(actionObject, ref this.stepUp, key);                                    // call the automatic input
                    }
                    else if (actionObject.CompareTag("JumpOver"))                                           // check the JumpOver tag
                    {
                        ActionInput(actionObject, ref this.jumpOver, key);                                  // call the automatic input
                    }
                    else if (actionObject.CompareTag("EnterLadderBottom") && !jump)
                    {
                        ActionInput(actionObject, ref this.enterLadderBottom, key);                         
                    }
                    else if (actionObject.CompareTag("EnterLadderTop") && !jump)
                    {
                        ActionInput(actionObject, ref this.enterLadderTop, key);
                    }
                    else if (actionObject.CompareTag("AutoCrouch"))
                    {
                        autoCrouch = true;
                    }
                    else if (actionObject.CompareTag("Weapon"))
                    {
                        PickUpMeleeWeaponInput(actionObject, "D-Pad Horizontal");                               
                    }
                }
                catch (UnityException ex)
                {
                    Debug.LogWarning(ex.Message);
                }    
            }
            else if (hud != null)
            {
                if (hud.showInteractiveText)
                    hud.HideActionText();

                if (hud.showEquipText)
                    hud.HideEquipText();

                if (hud.showDragBoxText)
                    hud.HideDragBoxText();
            }
        }                       
		#region Generic Action Input
		/// <summary>
		/// Needs a vTriggerAction on the object. When it cannot be used or a box is being dragged,
		/// a "Can't" prompt is shown (unless autoAction) and nothing runs. Otherwise a button
		/// press, or autoAction on its own, starts the action, provided no action is already
		/// playing. autoAction therefore fires on the first frame it becomes usable.
		/// </summary>
		private void ActionInput(GameObject hitObject, ref bool action, string _input)
        {
            var triggerAction = hitObject.transform.GetComponent<vTriggerAction>();                         // get the triggerAction
            if (!triggerAction)
            {
                Debug.LogWarning("Missing TriggerAction Component on " + hitObject.transform.name + "Object");
                return;
            }
                
            if (triggerAction.CanUse() && draggableBox == null)
            {
                if (hud != null)                                                                                // show actionbutton if there's a hud
                    if (!triggerAction.autoAction)
                        hud.ShowActionText(triggerAction.message, true);
            }
            else                                                                                            // show the text can't action  anymore
            {
                if (hud != null)                                                                                
                    if (!triggerAction.autoAction)
                        hud.ShowActionText("Can't " + triggerAction.message, false);

                return;
            }

            if (inputType == vThirdPersonInput.InputType.CrossPlatformInput)
            {
                if ((CrossPlatformInputManager.GetButtonDown(_input) && !actions) || (triggerAction.autoAction && !actions))     // check if the input is pressed
                {
                    DoAction(triggerAction, hitObject, ref action);                                                 // call the action
                }

            }
            else if ((Input.GetButtonDown(_input) && !actions) || (triggerAction.autoAction && !actions))
            {
                DoAction(triggerAction, hitObject, ref action);                                                     // call the action                  
            }
        }
        /// <summary>
        /// The ref parameter writes straight into the caller's flag field, such as climbUp or
        /// stepUp, which then marks an action as playing. The character snaps to the object's full
        /// rotation at once, takes its match target and sets the animator's "ResetState" trigger.
        /// </summary>
        private void DoAction(vTriggerAction triggerAction, GameObject hitObject, ref bool action)
        {
            action = true;                                                                                  // lock the input while doing an action
            if (hud != null)                                                                                
                hud.HideActionText();

            this.matchTarget = triggerAction.target;                                                        // pass the matchtarget from the triggerAction to the thirdPersonController
            var direction = hitObject.transform.rotation;                                                   // get the direction of the object
            transform.rotation = direction;                                                                 // apply the direction to the character
            animator.SetTrigger("ResetState");
        }
        #endregion

        #region Box Action Input

        /// <summary>
        /// One button both grabs and drops: with no box held, a press grabs this one, and with a
        /// box held, a press drops it. Both need no action playing.
        /// </summary>
        private void DragBoxInput(GameObject hitObject, vTriggerDragable triggerDraggable, string _input)
        {
            if (inputType == vThirdPersonInput.InputType.CrossPlatformInput)
            {
                if (CrossPlatformInputManager.GetButtonDown(_input) && !actions && draggableBox == null)                     // check if the input is pressed
                {
                    DragBox(hitObject, triggerDraggable);                                                                      // call the box
                }
                else if (CrossPlatformInputManager.GetButtonDown(_input) && !actions && draggableBox != null)                // check the input to drop the object
                {
                    DropBox();                                                                                      // drop the box
                }
                    
            }
            else if (Input.GetButtonDown(_input) && !actions && draggableBox == null)
            {
                DragBox(hitObject, triggerDraggable);                                                                          // call the box                    
            }
            else if (Input.GetButtonDown(_input) && !actions && draggableBox != null)
            {
                DropBox();
            }

        }
        /// <summary>
        /// Returns early when the object has no vTriggerDragable. Usability is decided by the
        /// object's vTriggerAction.CanUse, while the prompt text comes from the draggable's
        /// message.
        /// </summary>
        private void CheckForDraggableObject(GameObject hitObject, string _input)
        {
            var triggerDraggable = hitObject.GetComponent<vTriggerDragable>();                              // get the triggerDraggable                                                                                      
            var triggerAction = hitObject.transform.GetComponent<vTriggerAction>();
            if (triggerDraggable == null)
                return;

            if (triggerAction.CanUse())
            {
                if (hud != null)                                                                                // show drag box if there's a hud
                    hud.ShowDragBoxText(triggerDraggable.message, true);
            }
            else                                                                                            // show the text can't action  anymore
            {
                if (hud != null)                                                                                // show drag box if there's a hud
                    hud.ShowDragBoxText("Can't " + triggerDraggable.message, false);

                return;
            }

            // call the action while draggin a box
            DragBoxInput(hitObject, triggerDraggable, _input);
        }
        #endregion
        #region LockOn System

        /// <summary>
        /// A press toggles lockIntoTarget and tells the camera through SendMessage("UpdateLockOn"),
        /// which does nothing if no receiver exists. SwitchTargets runs every call, whatever the
        /// locomotion type or toggle result.
        /// </summary>
        private void LockOnInput()
        {
            if (!this.actionsController.LockOn.use)
                return;

            string key = actionsController.LockOn.input.ToString();
            if (!this.locomotionType.Equals(vThirdPersonMotor.LocomotionType.OnlyFree))
            {
                if (inputType == vThirdPersonInput.InputType.CrossPlatformInput)
                {                                        
                    if (CrossPlatformInputManager.GetButtonDown(key) && !actions)
                    {
                        lockIntoTarget = !lockIntoTarget;
                        tpCamera.SendMessage("UpdateLockOn", lockIntoTarget, SendMessageOptions.DontRequireReceiver);
                    }
                }
                else if (Input.GetButtonDown(key) && !actions)
                {
                    lockIntoTarget = !lockIntoTarget;
                    tpCamera.SendMessage("UpdateLockOn", lockIntoTarget, SendMessageOptions.DontRequireReceiver);
                }             
            }
            SwitchTargets();
        }

        /// <summary>
        /// Acts only when the camera has a lock target. On keyboard, holding X or Z sends
        /// ChangeTarget every frame while the key is down. On a controller, the right stick's raw
        /// axis must be exactly +1 or -1.
        /// </summary>
        private void SwitchTargets()
        {
            if (tpCamera.lockTarget)                                                                // change the target if the lock is not null
            {
                // to the right
                if (inputType == vThirdPersonInput.InputType.MouseKeyboard)
                {
                    if (Input.GetKey(KeyCode.X))
                        tpCamera.SendMessage("ChangeTarget", 1, SendMessageOptions.DontRequireReceiver);
                    // to the left
                    else if (Input.GetKey(KeyCode.Z))
                        tpCamera.SendMessage("ChangeTarget", -1, SendMessageOptions.DontRequireReceiver);
                }
                else if (inputType == vThirdPersonInput.InputType.Controler)
                {
                    // to the right
                    var direction = Input.GetAxisRaw("RightAnalogHorizontal");
                    if (direction == 1)
                        tpCamera.SendMessage("ChangeTarget", 1, SendMessageOptions.DontRequireReceiver);
                    // to the left
                    else if (direction == -1)
                        tpCamera.SendMessage("ChangeTarget", -1, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        #endregion
        #region Attack System

        /// <summary>
        /// Needs the attack action enabled and a melee manager. A current right-arm attack must
        /// exist, with stamina strictly above its cost. Attacking is allowed during a roll even
        /// though an action is playing, but not while airborne, jumping or flagged to jump. Success
        /// sets the "MeleeAttack" animator trigger.
        /// </summary>
        private void AttackInput()
        {
            if (!this.actionsController.Attack.use)
                return;

            if (meleeManager == null)
                return;

            string key = actionsController.Attack.input.ToString();
            // conditions to do this action
            var hasStamina = (meleeManager.CurrentMeleeAttack(HitboxFrom.RightArm) != null) && currentStamina > meleeManager.CurrentMeleeAttack(HitboxFrom.RightArm).staminaCost;
            var meleeAttackConditions = (!actions || roll) && onGround && hasStamina && !isJumping && !jump;
            // trigger attack behaviour
            if (inputType == vThirdPersonInput.InputType.CrossPlatformInput)
            {
                if (CrossPlatformInputManager.GetButtonDown(key))        
                    if (meleeAttackConditions)
                        animator.SetTrigger("MeleeAttack");
            }
            else if (Input.GetButtonDown(key))
            {
                // trigger attack behaviour
                if (meleeAttackConditions)                    
                    animator.SetTrigger("MeleeAttack");
            }
        }

        /// <summary>
        /// Blocking follows the held button on every call: it is set only while the button is down
        /// and the conditions hold, and cleared otherwise. A current defense item is required, and
        /// blocking is allowed during a roll, hit recoil or quick turn but not during an attack.
        /// </summary>
        private void DefenseInput()
        {
            if (!this.actionsController.Defense.use)
                return;

            if (meleeManager == null)
                return;

            string key = actionsController.Defense.input.ToString();
            // conditions to do this action
            var hasDefenseType = meleeManager.CurrentMeleeDefense() != null;
            var defenseConditions = (!actions || roll || hitRecoil || quickTurn) && onGround && hasDefenseType && !inAttack;
            // trigger block behaviour
            if (inputType == vThirdPersonInput.InputType.CrossPlatformInput)
            {
                if (CrossPlatformInputManager.GetButton(key) && defenseConditions)
                    blocking = true;
                else
                    blocking = false;
            }
            else if (Input.GetButton(key) && defenseConditions)
            {
                blocking = true;
            }
            else
            {
                blocking = false;
            }
        }
        #endregion
        #region Weapon Equip Input

        // pick up a weapon with the direction input pressed
        private void PickUpMeleeWeaponInput(GameObject collectableItem, string _input)
        {
            // On mobile, the "EquipLeftMobile" and "EquipRightMobile" buttons pick the hand.
            // Otherwise the raw axis named by _input ("D-Pad Horizontal" from InteractInput) does:
            // +1 is right and -1 is left. Example: holding the d-pad right for 30 frames equips
            // once, because the latch stays set until the axis reads exactly 0.
            if (inputType == vThirdPersonInput.InputType.CrossPlatformInput)
            {                               
                // cross input left               
                if (CrossPlatformInputManager.GetButtonDown("EquipLeftMobile") && !actions)
                {
                    if (isAxisInUse == false)
                    {
                        EquipMeleeWeapon(collectableItem, -1);
                        isAxisInUse = true;
                    }                   
                }
                else if (CrossPlatformInputManager.GetButtonUp("EquipLeftMobile"))
                {
                    isAxisInUse = false;
                }

                // cross input right
                if (CrossPlatformInputManager.GetButtonDown("EquipRightMobile") && !actions)
                {
                    if (isAxisInUse == false)
                    {
                        EquipMeleeWeapon(collectableItem, 1);
                        isAxisInUse = true;
                    }                    
                }
                else if (CrossPlatformInputManager.GetButtonUp("EquipRightMobile"))
                {
                    isAxisInUse = false;
                }

            }
            else
            {
                // normal input right   
                if (Input.GetAxisRaw(_input) == 1 && !actions)
                {
                    if (isAxisInUse == false)
                    {
                        EquipMeleeWeapon(collectableItem, 1);
                        isAxisInUse = true;
                    }                    
                }
                // normal input left   
                else if (Input.GetAxisRaw(_input) == -1 && !actions && !isAxisInUse)
                {
                    EquipMeleeWeapon(collectableItem, -1);
                    isAxisInUse = true;
                }
                  
                if (Input.GetAxisRaw(_input) == 0)
                    isAxisInUse = false;
            }


        }

        // Dequipweapon function putting a weapon on the cbackParent gameObject, defined on IK Controller        
        private void EquipMeleeWeapon(GameObject collectableItem, int side)
        {
            // Expects a vCollectableMelee on the object and a vMeleeWeapon in its children. For
            // the chosen side, the weapon goes into that hand if CheckEquipConditions allows it;
            // otherwise the weapon already in that hand, if any, is dropped. The equip prompt and
            // currentCollectable are cleared in every case.
            var _rMeleeWeapon = collectableItem.GetComponent<vCollectableMelee>();                              // get the component while picking
            var _meleeWeapon = _rMeleeWeapon.GetComponentInChildren<vMeleeWeapon>();

            if (meleeManager != null)
            {
                if (side == 1 && CheckEquipConditions(1, _meleeWeapon))                                             // parent the weapon on the handlerEquip(right hand)                    
                    meleeManager.SetRightWeaponHandler(_rMeleeWeapon);
                else if (side == 1 && meleeManager.currentMeleeWeaponRA != null)                                     // dequip the weapon to the back parent                   
                    meleeManager.DropRightWeapon();

                if (side == -1 && CheckEquipConditions(-1, _meleeWeapon))                                            // parent the weapon on the handlerEquip(left hand)                   
                    meleeManager.SetLeftWeaponHandler(_rMeleeWeapon);
                else if (side == -1 && meleeManager.currentMeleeWeaponLA != null)                                    // dequip the weapon to the back parent
                    meleeManager.DropLeftWeapon();
            }
            // hide equip hud
            if (hud != null)
                hud.HideEquipText();

            currentCollectable = null;
        }
        // check the MeleeWeapon type to verify if true or false
        bool CheckEquipConditions(int side, vMeleeWeapon weapon)
        {
            // Right hand: an All weapon set to BothHand or RightHand, or any OneHand weapon,
            // including one marked useTwoHand. Any side value other than 1 or -1 returns false.
            if (side == 1)
            {
                if (weapon.meleeType == vMeleeWeapon.MeleeType.All)
                    if (weapon.handEquip == vMeleeWeapon.HandEquip.BothHand || weapon.handEquip == vMeleeWeapon.HandEquip.RightHand)
                        return true;
                if (weapon.meleeType == vMeleeWeapon.MeleeType.OneHand)
                    return true;
            }
            else if (side == -1)
            {
                // Left hand never takes a two-handed weapon. Otherwise it accepts Defense weapons,
                // or an All weapon set to BothHand or LeftHand.
                if (weapon.useTwoHand)
                    return false;
                if (weapon.meleeType == vMeleeWeapon.MeleeType.All)
                    if (weapon.handEquip == vMeleeWeapon.HandEquip.BothHand || weapon.handEquip == vMeleeWeapon.HandEquip.LeftHand)
                        return true;
                if (weapon.meleeType == vMeleeWeapon.MeleeType.Defense)
                    return true;
            }

            return false;
        }
        // drop weapon with the direction input pressed
        private void DropWeaponInput(string _input)
        {
            // The left drop happens only while a defense item is current; the right drop asks the
            // manager unconditionally. On mobile and on the right axis path the latch works as in
            // pickup. The keyboard and controller paths use >= 1 and <= -1 and skip the action
            // check.
            if (inputType == vThirdPersonInput.InputType.CrossPlatformInput)
            {                
                // cross input Left
                if (CrossPlatformInputManager.GetButtonDown("EquipLeftMobile") && !actions)
                {
                    if (isAxisInUse == false)
                    {
                        if (meleeManager != null && meleeManager.CurrentMeleeDefense() != null)          // dequip the weapon to the back parent
                            meleeManager.DropLeftWeapon();

                        isAxisInUse = true;
                    }
                }
                else if (CrossPlatformInputManager.GetButtonUp("EquipLeftMobile"))
                {
                    isAxisInUse = false;
                }

                // cross input Right
                if (CrossPlatformInputManager.GetButtonDown("EquipRightMobile") && !actions)
                {
                    if (isAxisInUse == false)
                    {
                        if (meleeManager != null)                                                         // dequip the weapon to the back parent
                            meleeManager.DropRightWeapon();

                        isAxisInUse = true;
                    }

                }
                else if (CrossPlatformInputManager.GetButtonUp("EquipRightMobile"))
                {
                    isAxisInUse = false;
                }

            }
            else
            {
                // normal input right   
                if (Input.GetAxisRaw(_input) >= 1)
                {
                    if (isAxisInUse == false)
                    {
                        if (meleeManager != null)                                                // dequip the weapon to the back parent
                            meleeManager.DropRightWeapon();

                        isAxisInUse = true;
                    }
                }
                else if (Input.GetAxisRaw(_input) <= -1 && !isAxisInUse)
                {
                    if (meleeManager != null && meleeManager.CurrentMeleeDefense() != null)            // dequip the weapon to the back parent                                
                        meleeManager.DropLeftWeapon();

                    isAxisInUse = true;
                }

                if (Input.GetAxisRaw(_input) == 0)
                    isAxisInUse = false;
            }
        }

        /// <summary>
        /// Sets currentCollectable and shows a prompt built from the weapon's stats: OneHand shows
        /// damage, Defense shows defense rate and All shows both. The hand index shown is 1
        /// whenever useTwoHand is set. The runtime type check is exact equality, so subclasses of
        /// vMeleeWeapon get no prompt.
        /// </summary>
        private void CheckForCollectableWeapon(GameObject other)
        {
            if (other.gameObject.CompareTag("Weapon"))
            {
                var collectableMelee = other.gameObject.GetComponent<vCollectableMelee>();                  // get the collectableItem
                if (collectableMelee != null)
                {
                    currentCollectable = collectableMelee.gameObject;                                       // set the current collectable
                    // check if the weapon if a melee weapon type
                    if (collectableMelee._meleeWeapon.GetType().Equals(typeof(vMeleeWeapon)))
                    {
                        var weapon = collectableMelee.gameObject.GetComponent<vMeleeWeapon>();              // get the meleeWeapon MonoBehaviour

                        if (weapon == null)
                            weapon = collectableMelee.gameObject.GetComponentInChildren<vMeleeWeapon>();

                        if (hud != null && weapon.meleeType == vMeleeWeapon.MeleeType.OneHand)              // show the can pickup hud
                            hud.ShowEquipText(collectableMelee.message + " (" + weapon.damage.value + " ATK)", weapon.meleeType, weapon.useTwoHand == false ? (int)weapon.handEquip : 1);
                        else if (hud != null && weapon.meleeType == vMeleeWeapon.MeleeType.Defense)
                            hud.ShowEquipText(collectableMelee.message + " (" + weapon.defenseRate + " DEF)", weapon.meleeType, (int)weapon.handEquip);
                        else if (hud != null && weapon.meleeType == vMeleeWeapon.MeleeType.All)
                            hud.ShowEquipText(collectableMelee.message + " (" + weapon.damage.value + " ATK)" + " (" + weapon.defenseRate + " DEF)", weapon.meleeType, weapon.useTwoHand == false ? (int)weapon.handEquip : 1);
                    }
                }
            }
        }

        /// <summary>
        /// Unity calls this every physics step for each trigger that stays overlapped. A
        /// UnityException from either check is logged as a warning so the other colliders still get
        /// processed.
        /// </summary>
        private void OnTriggerStay(Collider other)
        {
            try
            {
                CheckForCollectableWeapon(other.gameObject);
                ExitLadderInput(other.gameObject);
            }
            catch (UnityException ex)
            {
                Debug.LogWarning(ex.Message);
            }
        }

        /// <summary>
        /// Leaving any weapon-tagged object with a vCollectableMelee clears currentCollectable,
        /// even while another weapon still overlaps. That weapon sets it again on its next
        /// OnTriggerStay.
        /// </summary>
        private void OnTriggerExit(Collider other)
        {
            // verify if the gameObject is tagged weapon
            if (other.gameObject.CompareTag("Weapon"))
            {
                var collectableMelee = other.gameObject.GetComponent<vCollectableMelee>();                      // get the collectableItem
                if (collectableMelee != null)                                                                   // check if on the gameObject has the vCollectableMelee script
                    currentCollectable = null;
            }
        }
        #endregion

        /// <summary>
        /// Zeroes input, speed and sprint every frame while locked, so the motor sees no movement.
        /// It also hides the action prompt.
        /// </summary>
        private void LockPlayer()
        {
            input = Vector2.zero;
            speed = 0;
            canSprint = false;
            if (hud != null)
                hud.HideActionText();
        }

        /// <summary>
        /// Escape only makes a hidden cursor visible.
        /// </summary>
        void CloseApp()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
                if (!Cursor.visible)
                    Cursor.visible = true;
        }

        /// <summary>
        /// These public methods let other components reach the base-class animation routines; each
        /// one forwards its call, and any arguments, unchanged.
        /// </summary>
        public void SetKnockoutStart()
        {
            KnockOutAnimationStart();
        }

        public void SetKnockoutEnd()
        {
            KnockOutAnimationEnd();
        }

        public void SetEquipGun()
        {
            EquipGunAnimation();
        }

        public void SetUnEqiupGun()
        {
            UnEquipGunAnimation();
        }

        public void SetFiringStart(int WeaponAnimID)
        {
            FiringAnimation(WeaponAnimID);
        }

        public void SetFiringStop()
        {
            StopFiringAnimation();
        }

        /// <summary>
        /// The weapon animation id is passed through as received; which animation it selects is
        /// decided in the base class.
        /// </summary>
        public void W_SetEquipWeapon(int WeaponAnimID)
        {
            W_EquipWeaponAnimation(WeaponAnimID);
        }

        public void W_SetUseWeapon(bool isUsing, int WeaponAnimID)
        {
            W_UseWeaponAnimation(isUsing, WeaponAnimID);
        }

        public void W_SetReloadWeapon(int WeaponAnimID)
        {
            W_ReloadWeaponAnimation(WeaponAnimID);
        }

        public void W_SetReloadWeapon_End(int WeaponAnimID)
        {
            W_ReloadWeaponAnimation_End(WeaponAnimID);
        }

        public void W_SetDeEquipWeapon(int WeaponAnimID)
        {
            W_DeEquipWeaponAnimation(WeaponAnimID);
        }

        public void SetCounterKnockoutStart()
        {
            CounterKnockOutAnimationStart();
        }

        public void SetCounterKnockoutEnd()
        {
            CounterKnockOutAnimationEnd();
        }

        public void SetCounterKnockout2Start()
        {
            CounterKnockOut2AnimationStart();
        }

        public void SetCounterKnockout2End()
        {
            CounterKnockOut2AnimationEnd();
        }

        /// <summary>
        /// Flips isWalkOnly. When it is on, the joystick is scaled by 1/2.2 and both fast-forward
        /// and the full-forward capture in ControllerInput are skipped.
        /// </summary>
        public void WalkRun()
        {
            if (isWalkOnly)
            {
                isWalkOnly = false;
            }
            else if (!isWalkOnly)
            {
                isWalkOnly = true;
            }
        }

        /// <summary>
        /// Forwards the melee attack id to the base-class start routine, and the End method closes
        /// it without an id.
        /// </summary>
        public void SetMeleeAttack_Start(int meleeAttackID)
        {
            MeleeAttackAnimation_Start(meleeAttackID);
        }

        public void SetMeleeAttack_End()
        {
            MeleeAttackAnimation_End();
        }
    }
}
