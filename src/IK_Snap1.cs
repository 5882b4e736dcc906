/*
 * Drives a humanoid Animator's hand IK toward two target transforms. FixedUpdate reads the targets
 * and caches goal positions and rotations in public fields. OnAnimatorIK then passes those cached
 * values to the Animator, gated by useIK and the per-hand flags. Goals refresh only on physics
 * steps, so IK passes between steps reuse the last cached values.
 */
using UnityEngine;

public class IK_Snap1 : MonoBehaviour
{

    public bool useIK = false;
    public bool leftHandIK;
    public bool rightHandIK;
    public bool MoveSpine = false;

    public bool useRotation = false;

    public float AxisX;

    public Transform StratureLeftPoint;

    public Transform StratureRightPoint;

    // interactions positions and rotations

    public Vector3 leftHandPos;
    public Vector3 rightHandPos;

    public Vector3 leftHandOffset;
    public Vector3 rightHandOffset;

    public Transform Spine;
    public HumanBodyBones spnie;

    [Range(0.0f, 1.0f)]
    public float lefthandIKWeight = 1.0f;
    [Range(0.0f, 1.0f)]
    public float righthandIKWeight = 1.0f;

    public Quaternion SpineRot;
    public Quaternion leftHandRot;
    public Quaternion rightHandRot;

    public Vector3 rightHandRotation;
    public Vector3 leftHandRotation;

    private Animator anim;

    void Start()
    {
        // The Animator is fetched once here, and OnAnimatorIK calls into it without a null check.
        anim = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        if (StratureLeftPoint != null)
        {
            // The goal position is the target point minus the offset: a point at (1,2,0) with
            // offset (0,0.1,0) gives (1,1.9,0). When a target is null, its previously cached
            // values stay in place.
            leftHandPos = StratureLeftPoint.position - leftHandOffset;
            // This rotation turns Vector3.forward plus leftHandRotation onto the target's world
            // position, read as a direction from the world origin.
            leftHandRot = Quaternion.FromToRotation(Vector3.forward + leftHandRotation, StratureLeftPoint.position + new Vector3(0f, 0f, 0f));

        }
        if (StratureRightPoint != null)
        {
            rightHandPos = StratureRightPoint.position - rightHandOffset;
            rightHandRot = Quaternion.FromToRotation(Vector3.forward + rightHandRotation, StratureRightPoint.position + new Vector3(0f, 0f, 0f));
        }
    }



    /// <summary>
    /// Unity calls this only when the Animator layer has IK Pass enabled. It uses the positions
    /// and rotations last cached in FixedUpdate.
    /// </summary>
    void OnAnimatorIK()
    {
        if (useIK)
        {
            if (MoveSpine)
            {
                // This sets the chosen bone's local rotation to SpineRot exactly as given, with no
                // weighting.
                anim.SetBoneLocalRotation(spnie, SpineRot);
            }
            if (leftHandIK)
            {
                anim.SetIKPositionWeight(AvatarIKGoal.LeftHand, lefthandIKWeight);

                anim.SetIKPosition(AvatarIKGoal.LeftHand, leftHandPos);

                if (useRotation)
                {
                    // Rotation weight is fixed at full, while position weight comes from the
                    // inspector slider.
                    anim.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1f);

                    anim.SetIKRotation(AvatarIKGoal.LeftHand, leftHandRot);
                }
            }

            if (rightHandIK)
            {
                anim.SetIKPositionWeight(AvatarIKGoal.RightHand, righthandIKWeight);

                anim.SetIKPosition(AvatarIKGoal.RightHand, rightHandPos);

                if (useRotation)
                {
                    anim.SetIKRotationWeight(AvatarIKGoal.RightHand, 1f);

                    anim.SetIKRotation(AvatarIKGoal.RightHand, rightHandRot);
                }
            }
        }


    }
}
