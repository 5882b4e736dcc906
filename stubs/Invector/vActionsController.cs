// Stand-in for Invector's generic-action input settings (no Invector asset here): which actions are on and their button names.
using System;

namespace Invector
{
    [Serializable]
    public class vActionInput
    {
        public bool use = true;
        public string input;

        /// <summary>
        /// The name given is stored as input, and use starts true, so every action that
        /// vActionsController creates starts switched on.
        /// </summary>
        public vActionInput(string input)
        {
            this.input = input;
        }
    }

    [Serializable]
    public class vJumpInput : vActionInput
    {
        public float staminaCost = 30f;
        public float recoveryDelay = 1f;

        public vJumpInput(string input) : base(input) { }
    }

    [Serializable]
    public class vCrouchInput : vActionInput
    {
        public bool pressToCrouch;

        public vCrouchInput(string input) : base(input) { }
    }

    [Serializable]
    public class vActionsController
    {
        public vActionInput Sprint = new vActionInput("Sprint");
        public vCrouchInput Crouch = new vCrouchInput("Crouch");
        public vJumpInput Jump = new vJumpInput("Jump");
        public vActionInput Strafe = new vActionInput("Strafe");
        public vActionInput Roll = new vActionInput("Roll");
        public vActionInput Interact = new vActionInput("Interact");
        public vActionInput DragBox = new vActionInput("DragBox");
        public vActionInput LockOn = new vActionInput("LockOn");
        public vActionInput Attack = new vActionInput("Attack");
        public vActionInput Defense = new vActionInput("Defense");
    }
}
