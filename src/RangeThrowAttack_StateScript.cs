using UnityEngine;

/// <summary>
/// Drives a throw animation state, calling into PlayerScript at fixed points in normalized time (0
/// to 1 per loop).
/// </summary>
public class RangeThrowAttack_StateScript : StateMachineBehaviour
{
    public float startFire;
    public float endFire;
    public float allowMovementAt;

    public CharacterType characterType;

    public enum CharacterType { Player,EnemyAlternate_AI}
    #region State Change Functions
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (characterType == CharacterType.Player)
        {
            // Plays the equipped throwable's own sound once when the state starts, if it has an
            // AudioSource.
            if (animator.GetComponent<PlayerScript>().PlayerWeapons[animator.GetComponent<PlayerScript>().CurrentEquippedThrowableWeapon].W_AudioSource)
            {
                animator.GetComponent<PlayerScript>().PlayerWeapons[animator.GetComponent<PlayerScript>().CurrentEquippedThrowableWeapon].W_AudioSource.Play();
            }
        }
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // ThrowBladesFire runs on every frame inside the window, not once.
        if (stateInfo.normalizedTime >= startFire && stateInfo.normalizedTime <= endFire)
        {
            if (characterType == CharacterType.Player)
            {
                animator.GetComponent<PlayerScript>().ThrowBladesFire();
            }
        }
        else if (stateInfo.normalizedTime > endFire)
        {
            if (characterType == CharacterType.Player)
            {
                animator.GetComponent<PlayerScript>().ThrowWeaponAttack_End();
            }
        }

        // This check is separate from the one above. Past both thresholds, ThrowWeaponAttack_End
        // can run twice in one frame.
        if (stateInfo.normalizedTime > allowMovementAt)
        {
            if (characterType == CharacterType.Player)
            {
                animator.GetComponent<PlayerScript>().ThrowWeaponAttack_End();
            }
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
    #endregion
}
