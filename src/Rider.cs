/*
 * Manages the rider avatar on a jet ski. SetRider builds the avatar from a RiderInfo, parents it
 * at mountPoint with unit scale and zero offset, and initialises its kinematics controller. Die
 * removes the avatar only for riders that are not bots.
 */
using UnityEngine;

public class Rider : MonoBehaviour
{
    public bool isBot { get; set; }
    public bool isDead { get; set; }

    public JetSki jetSki;

    [SerializeField]
    private Transform mountPoint;
    [SerializeField]
    private RiderKinematicsController ikSolver;

    public GameObject GetAvatar()
    {
        return ikSolver.gameObject;
    }

    public Transform GetMountPoint()
    {
        return mountPoint;
    }

    public void SetRider(RiderInfo avatarInfo)
    {
        // A null info logs a message and leaves the current avatar and isDead unchanged.
        if (avatarInfo == null)
        {
            Debug.Log("wrong avatar info");
            return;
        }

        
        var avatar = avatarInfo.Create();
        avatar.transform.parent = mountPoint;
        avatar.transform.localScale = Vector3.one;
        avatar.transform.localPosition = Vector3.zero;
        ikSolver = avatar.GetComponent<RiderKinematicsController>();
        // Init reads rider.jetSki through this object, so jetSki must be assigned before SetRider
        // runs.
        ikSolver.Init();
        isDead = false;
    }

    public void Die()
    {
        // For a bot rider, Die does nothing, so isDead stays false.
        if (!isBot)
        {
            isDead = true;
            GameObject.Destroy(ikSolver.gameObject);
        }
    }

	// Update is called once per frame
	void Update () 
    {
	    
	}
}
