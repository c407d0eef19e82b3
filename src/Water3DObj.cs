/*
 * 3D water volume that tells each Boyansy3DBody inside it which water to use, and draws its
 * outline in the editor. Enter and stay link a body to this water, and exit unlinks it. While
 * linked, the body reads WaterLevelPoint and WaterDensity from this water on each physics step.
 */
using UnityEngine;

public class Water3DObj : MonoBehaviour
{
    public Transform WaterLevelPoint;
    public float WaterDensity = 1000f;
    // Use this for initialization
    void Start()
    {
    }

    void OnTriggerEnter(Collider col)
    {
        var body = col.GetComponent<Boyansy3DBody>();
        if (body != null)
        {
            body.isWatered = true;
            body.parentWater = this;
        }
    }

    void OnTriggerStay(Collider col)
    {
        var body = col.GetComponent<Boyansy3DBody>();
        if (body != null)
        {
            body.isWatered = true;
            body.parentWater = this;
        }
    }

    void OnTriggerExit(Collider col)
    {
        var body = col.GetComponent<Boyansy3DBody>();
        if (body != null)
        {
            body.isWatered = false;
            body.parentWater = null;
        }
    }

    /// <summary>
    /// Needs a BoxCollider. Draws the bounds face at min.x as a rectangle: from min to max z, then
    /// up to max y, then back to min z and down to min.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        var collider = GetComponent<BoxCollider>();

        var min = collider.bounds.min;
        var max = collider.bounds.max;

        var firstPoint = new Vector3(min.x, min.y, max.z);
        var secondPoint = new Vector3(firstPoint.x, max.y, firstPoint.z);
        var thirdPoint = new Vector3(secondPoint.x, secondPoint.y, min.z);

        Gizmos.DrawLine(min, firstPoint);
        Gizmos.DrawLine(firstPoint, secondPoint);
        Gizmos.DrawLine(secondPoint, thirdPoint);
        Gizmos.DrawLine(thirdPoint, min);

    }
}
