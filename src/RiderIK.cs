/*
 * Holds the transforms that RiderKinematicsController pins the avatar's hands, feet, body and head
 * gaze to.
 */
using UnityEngine;

public class RiderIK : MonoBehaviour 
{
	public Transform bodyTarget;
	public Transform headTarget;
	public Transform leftHandTarget;
	public Transform rightHandTarget;
	public Transform leftFootTarget;
	public Transform rightFootTarget;
}
