// Stand-in for Invector's Invector.vThirdPersonMotor (no Invector asset here): moves and turns the player by the input, no physics.
using UnityEngine;

namespace Invector
{
    /// <summary>
    /// Health comes from vCharacter, and Init must run before UpdateMotor, since it fills health
    /// and stamina and finds the camera.
    /// </summary>
    public class vThirdPersonMotor : vCharacter
    {
        public enum LocomotionType { FreeWithStrafe, OnlyFree }

        public LocomotionType locomotionType = LocomotionType.FreeWithStrafe;
        public vThirdPersonInput.InputType inputType = vThirdPersonInput.InputType.CrossPlatformInput;
        public vActionsController actionsController = new vActionsController();

        public float freeWalkSpeed = 2f;
        public float freeRunningSpeed = 4f;
        public float freeSprintSpeed = 6f;
        public float freeRotationSpeed = 10f;
        public float maxStamina = 200f;

        // the controller's own time scale: 0 freezes the motor
        public float timeScale = 1;

        public bool strafing;
        public bool canSprint;
        public bool crouch;

        protected bool lockMovement;
        public bool LockMovement
        {
            get { return lockMovement; }
            set { lockMovement = value; }
        }

        protected Vector2 input;
        protected float speed;
        protected float currentStamina;
        protected float recoveryDelay;
        protected Transform cameraTransform;
        protected Transform matchTarget;
        protected GameObject currentCollectable;

        // no ground check here: the player always stands on the ground
        protected bool onGround = true;
        protected bool canMoveLeft = true, canMoveRight = true;
        protected bool actions, inAttack, isJumping, isRolling, usingLadder, roll, hitRecoil, quickTurn;
        protected bool jump, autoCrouch, lockIntoTarget, blocking;
        protected bool climbUp, stepUp, jumpOver, enterLadderBottom, enterLadderTop, exitLadderBottom, exitLadderTop;

        protected v3rdPersonCamera tpCamera;
        protected vHUDController hud;
        protected vMeleeManager meleeManager;
        protected vDraggableBox draggableBox;

        protected void Init()
        {
            animator = GetComponent<Animator>();
            if (Camera.main != null)
                cameraTransform = Camera.main.transform;
            tpCamera = FindObjectOfType<v3rdPersonCamera>();
            if (tpCamera != null) tpCamera.target = transform; // the camera follows the player, as Invector's controller sets it
            hud = FindObjectOfType<vHUDController>();
            meleeManager = GetComponent<vMeleeManager>();
            currentHealth = maxHealth;
            currentStamina = maxStamina;
        }

        // moves the player by the input, relative to the camera's yaw, and turns it to face the way it goes
        protected void UpdateMotor()
        {
            // A locked motor neither moves nor turns, so the pause in PauseGame also stops
            // rotation.
            if (lockMovement)
                return;

            // Sprint beats crouch, and an input under 0.5 walks: with input (0.3, 0.3), magnitude
            // about 0.42, speed is 2 and the player moves about 0.04 per 0.02 s step.
            if (canSprint)
                speed = freeSprintSpeed;
            else if (crouch || input.magnitude < 0.5f)
                speed = freeWalkSpeed;
            else
                speed = freeRunningSpeed;

            Vector3 direction = Vector3.ClampMagnitude(new Vector3(input.x, 0, input.y), 1f);
            if (cameraTransform != null)
                direction = Quaternion.Euler(0, cameraTransform.eulerAngles.y, 0) * direction;

            // The transform is moved directly with the fixed step; no Rigidbody velocity is set in
            // this stub.
            transform.position += direction * speed * Time.fixedDeltaTime * timeScale;

            if (!strafing && direction.sqrMagnitude > 0.0001f)
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), freeRotationSpeed * Time.fixedDeltaTime * timeScale);
        }

        /// <summary>
        /// Empty here, so the player never turns with the camera while strafing.
        /// </summary>
        protected virtual void RotateWithCamera()
        {
        }

        // 0 = pause: the player stands still; 1 = resume
        public void PauseGame(int val)
        {
            if (val == 0)
            {
                lockMovement = true;
                timeScale = 0;
                input = Vector2.zero;
            }
            else
            {
                lockMovement = false;
                timeScale = 1;
            }
        }

        protected void ReduceStamina(float value, bool accumulative)
        {
            if (accumulative)
                currentStamina -= value * Time.fixedDeltaTime;
            else
                currentStamina -= value;
            if (currentStamina < 0)
                currentStamina = 0;
        }

        /// <summary>
        /// Only the roll flag is set; no roll animation is started.
        /// </summary>
        protected void Rolling()
        {
            roll = true;
        }

        // no trigger detector here, so no action object is ever in reach
        protected GameObject CheckActionObject()
        {
            return null;
        }

        /// <summary>
        /// Only a record of the box is kept; the box itself is not attached to the player or moved.
        /// </summary>
        protected void DragBox(GameObject hitObject, vTriggerDragable triggerDragable)
        {
            draggableBox = new vDraggableBox { gameObject = hitObject, box = triggerDragable };
        }

        protected void DropBox()
        {
            draggableBox = null;
        }
    }
}
