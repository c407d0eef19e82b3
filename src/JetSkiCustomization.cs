using UnityEngine;

/// <summary>
/// Marker component; PlayerCustomisation finds and replaces previews by it.
/// </summary>
public class JetSkiCustomization : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
