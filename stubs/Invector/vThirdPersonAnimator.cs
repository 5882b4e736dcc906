// Stand-in for Invector's Invector.CharacterController.vThirdPersonAnimator (no Invector asset here): Animator parameters and the animation-event relays.
using UnityEngine;

namespace Invector.CharacterController
{
    public class vThirdPersonAnimator : vThirdPersonMotor
    {
        /// <summary>
        /// Only these three parameters are set; no grounded, direction or turn values reach the
        /// Animator here. InputMagnitude reads 0 while movement is locked.
        /// </summary>
        protected void UpdateAnimator()
        {
            animator.SetFloat("InputMagnitude", lockMovement ? 0f : Mathf.Clamp01(input.magnitude));
            animator.SetBool("IsStrafing", strafing);
            animator.SetBool("IsCrouching", crouch);
        }

        /// <summary>
        /// These relays only raise and lower the actions flag the motor keeps, for the clip's start
        /// and end.
        /// </summary>
        protected void KnockOutAnimationStart() { actions = true; }
        protected void KnockOutAnimationEnd() { actions = false; }
        protected void CounterKnockOutAnimationStart() { actions = true; }
        protected void CounterKnockOutAnimationEnd() { actions = false; }
        protected void CounterKnockOut2AnimationStart() { actions = true; }
        protected void CounterKnockOut2AnimationEnd() { actions = false; }

        protected void MeleeAttackAnimation_Start(int meleeAttackID) { inAttack = true; }
        protected void MeleeAttackAnimation_End() { inAttack = false; }

        // the gun and weapon clips have nothing to tell the motor
        protected void EquipGunAnimation() { }
        protected void UnEquipGunAnimation() { }
        protected void FiringAnimation(int weaponAnimID) { }
        protected void StopFiringAnimation() { }
        protected void W_EquipWeaponAnimation(int weaponAnimID) { }
        protected void W_UseWeaponAnimation(bool isUsing, int weaponAnimID) { }
        protected void W_ReloadWeaponAnimation(int weaponAnimID) { }
        protected void W_ReloadWeaponAnimation_End(int weaponAnimID) { }
        protected void W_DeEquipWeaponAnimation(int weaponAnimID) { }
    }
}
