/*
 * Drives the rider avatar's Animator IK toward the RiderIK targets of its jet ski. Init must run
 * after the avatar is placed under a Rider, as Rider.SetRider does, because it searches upward for
 * the Rider and reads rider.jetSki.IKTargets. Unity calls OnAnimatorIK only for layers with IK
 * Pass enabled. Each call pins both hands and both feet to their targets at full weight, places
 * the body, and turns the head to look at headTarget. Until Init gives ik and animator values, the
 * callback does nothing.
 */
using UnityEngine;

public class RiderKinematicsController : MonoBehaviour
{
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private Rider rider;
    [SerializeField]
    private RiderIK ik;

    public void Init()
    {
        // Replaces any animator, rider and ik set in the inspector with ones found at run time.
        animator = GetComponent<Animator>();
        // If no parent has a Rider, rider is null and the next line throws.
        rider = GetComponentInParent<Rider>();
        ik = rider.jetSki.IKTargets;
    }

    void OnAnimatorIK(int layerIndex)
    {
        if (ik != null && animator != null)
        {
            //right hand pos
            animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1.0f);
            // Every RiderIK target must be assigned, because a missing Transform throws here once
            // ik is set.
            animator.SetIKPosition(AvatarIKGoal.RightHand, ik.rightHandTarget.position);

            //right hand rot
            animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1.0f);
            animator.SetIKRotation(AvatarIKGoal.RightHand, ik.rightHandTarget.rotation);

            //left hand pos
            animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1.0f);
            animator.SetIKPosition(AvatarIKGoal.LeftHand, ik.leftHandTarget.position);
            //left hand rot
            animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1.0f);
            animator.SetIKRotation(AvatarIKGoal.LeftHand, ik.leftHandTarget.rotation);


            //right foot pos 
            animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, 1.0f);
            animator.SetIKPosition(AvatarIKGoal.RightFoot, ik.rightFootTarget.position);
            //right foot rotation
            animator.SetIKRotationWeight(AvatarIKGoal.RightFoot, 1.0f);
            animator.SetIKRotation(AvatarIKGoal.RightFoot, ik.rightFootTarget.rotation);

            //left foot pos
            animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, 1.0f);
            animator.SetIKPosition(AvatarIKGoal.LeftFoot, ik.leftFootTarget.position);
            //left foot rot
            animator.SetIKRotationWeight(AvatarIKGoal.LeftFoot, 1.0f);
            animator.SetIKRotation(AvatarIKGoal.LeftFoot, ik.leftFootTarget.rotation);

            //body pos and rot
            animator.bodyPosition = ik.bodyTarget.position;
            animator.bodyRotation = ik.bodyTarget.rotation;

            //set head rotation
            animator.SetLookAtWeight(1.0f);
            animator.SetLookAtPosition(ik.headTarget.position);
        }
    }

    void Update()
    {

    }
}
