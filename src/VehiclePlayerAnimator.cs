/*
 * Pins the driver's hands and feet to target transforms on the vehicle while ikActive is set.
 * Awake caches the Animator on PlayerBodyMesh. Unity calls OnAnimatorIK during the IK pass of an
 * Animator layer that has IK Pass enabled, on scripts on the Animator's GameObject. That call
 * gives all four limbs full position and rotation weights and moves each limb whose target is
 * assigned. Clearing ikActive sets the right hand's weights back to zero.
 */
using UnityEngine;
using System;

public class VehiclePlayerAnimator : MonoBehaviour
{
    /// <summary>
    /// Serializable lets the four targets appear as one grouped field in the Inspector.
    /// </summary>
    [Serializable]
    public class IKPointsClass
    {
        public Transform Hand_Right;
        public Transform Hand_Left;
        public Transform Foot_Right;
        public Transform Foot_Left;
    }

    public IKPointsClass IKPoints;
    public Transform PlayerBodyMesh;

    protected Animator animator;

    public bool ikActive = false;

    void Awake()
    {
        animator = PlayerBodyMesh.GetComponent<Animator>();
    }

    //a callback for calculating IK
    void OnAnimatorIK()
    {
        // Each call looks the Animator up again and does nothing while it is disabled.
        if (!PlayerBodyMesh.GetComponent<Animator>().enabled)
        {
            return;
        }

        if (animator)
        {
            if (ikActive)
            {
                // A weight of 1 makes the goal fully replace the animated pose for that limb.
                animator.SetIKPositionWeight (AvatarIKGoal.RightHand, 1);
                animator.SetIKRotationWeight (AvatarIKGoal.RightHand, 1);

                animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
                
                animator.SetIKPositionWeight (AvatarIKGoal.RightFoot, 1);
                animator.SetIKRotationWeight (AvatarIKGoal.RightFoot, 1);

                animator.SetIKPositionWeight (AvatarIKGoal.LeftFoot, 1);
                animator.SetIKRotationWeight (AvatarIKGoal.LeftFoot, 1);
                

                // When a target is null, this call sets no goal for that limb, even though its
                // weight is 1.
                if (IKPoints.Hand_Left != null)
                {
                    animator.SetIKPosition(AvatarIKGoal.LeftHand, IKPoints.Hand_Left.position);
                    animator.SetIKRotation(AvatarIKGoal.LeftHand, IKPoints.Hand_Left.rotation);
                }

                if (IKPoints.Hand_Right != null)
                {
                    animator.SetIKPosition(AvatarIKGoal.RightHand, IKPoints.Hand_Right.position);
                    animator.SetIKRotation(AvatarIKGoal.RightHand, IKPoints.Hand_Right.rotation);
                }

                if (IKPoints.Foot_Right != null)
                {
                    animator.SetIKPosition(AvatarIKGoal.RightFoot, IKPoints.Foot_Right.position);
                    animator.SetIKRotation(AvatarIKGoal.RightFoot, IKPoints.Foot_Right.rotation);
                }

                if (IKPoints.Foot_Left != null)
                {
                    animator.SetIKPosition(AvatarIKGoal.LeftFoot, IKPoints.Foot_Left.position);
                    animator.SetIKRotation(AvatarIKGoal.LeftFoot, IKPoints.Foot_Left.rotation);
                }
            }

            else
            {
                // Only the right hand's weights are set to 0 here.
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
            }
        }
    }
}
