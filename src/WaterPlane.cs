using UnityEngine;

/// <summary>
/// Empty behaviour that only tags a water plane object.
/// </summary>
public class WaterPlane : MonoBehaviour 
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
