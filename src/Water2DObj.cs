/*
 * 2D water trigger that links Boyansy2DBody objects inside it to itself and unlinks them on exit.
 */
using UnityEngine;

public class Water2DObj : MonoBehaviour
{
    public Transform WaterLevelPoint;
	public float WaterDensity = 1000f;
    // Use this for initialization
    void Start()
	{
	
	}


    void OnTriggerEnter2D(Collider2D col)
    {
        var body = col.GetComponent<Boyansy2DBody>();
        if (body != null)
        {
            body.isWatered = true;
            body.parentWater = this;
        }
    }

    /// <summary>
    /// Re-marking on every stay step restores the link if another water's exit cleared it while the
    /// body is still inside this one.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        var body = col.GetComponent<Boyansy2DBody>();
        if (body != null)
        {
            body.isWatered = true;
            body.parentWater = this;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        var body = col.GetComponent<Boyansy2DBody>();
        if (body != null)
        {
            body.isWatered = false;
            body.parentWater = null;
        }
    }
}
