using UnityEngine;

/// <summary>
/// Attached to objects but holds no logic yet.
/// </summary>
public class RiderCustomization : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
