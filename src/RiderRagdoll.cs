/*
 * Passes AddForce calls on, unchanged, to the serialized ragdollBody rigidbody.
 */
using UnityEngine;

public class RiderRagdoll : MonoBehaviour
{
    [SerializeField]
    private Rigidbody ragdollBody;

	// Use this for initialization
	void Start () 
    {
	    
	}
	
    public void AddForce(Vector3 force, ForceMode mode)
    {
        ragdollBody.AddForce(force, mode);
    }

}
