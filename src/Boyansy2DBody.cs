/*
 * Applies 2D buoyancy by sampling the body at a set of local points and pushing up at the mean of
 * the points below the water line. Start caches the Rigidbody2D, then builds the points, volume
 * and density. Each physics step, while isWatered is true and parentWater is set, AddArchimedForce
 * scales the lift by the submerged share of mass and by how deep that mean point lies, then damps
 * velocity. Nothing here sets isWatered.
 */
using UnityEngine;
using System.Collections.Generic;

public class Boyansy2DBody : MonoBehaviour
{
    public float Density;
    Rigidbody2D rigidBody; 

    [SerializeField]
    Transform pointsRoot;

    //Data from points
    public bool isWatered
    {
        get;
        set;
    }

    public int numBodySectors = 3;
    public Water2DObj parentWater;//For trajectory test
    public float Volume = 100;

    List<Vector2> points = new List<Vector2>();

    void FindPoints()
    {
        points.Clear();
        Collider2D myCollider = GetComponent<Collider2D>();
        //Use auto point generation
        Bounds bounds = myCollider.bounds;
        if(pointsRoot == null)
        {
            //generate points
            for (int i = 0; i < numBodySectors; i++)
            {
                for (int j = 0; j < numBodySectors; j++)
                {

                    // These are the cell centres of an n-by-n grid over the collider's world
                    // bounds. With 3 sectors and bounds starting at x=0 with width 3, the x values
                    // are 0.5, 1.5 and 2.5.
                    float xiter = bounds.min.x + (bounds.size.x / numBodySectors) * (0.5f + i);
                    float yiter = bounds.min.y + (bounds.size.y / numBodySectors) * (0.5f + j);

                    // Points are stored in local space so they move and rotate with the body;
                    // AddArchimedForce converts them back to world space each step.
                    var point = transform.InverseTransformPoint(new Vector2(xiter, yiter));
                    points.Add(point);
                }
            }
        }//Generate points
        else
        {

            //use absolute points
            foreach (Transform pointTransform in pointsRoot)
            {
                var point = transform.InverseTransformPoint(pointTransform.position);
                points.Add(point);
            }

        }

        // Volume is the bounds area even when explicit points are used. Density is mass over that
        // area, and reads rigidBody, which is why Start must fetch the Rigidbody2D before calling
        // FindPoints.
        Volume = bounds.size.x * bounds.size.y;
        Density = rigidBody.mass / Volume;
        Debug.Log("Volume:" + Volume + " Points :" + points.Count);
    }

    void Start()
    {

        rigidBody = GetComponent<Rigidbody2D>();
        FindPoints();
    }

    public void DrawCross(Vector2 point, Color c )
    {
        Debug.DrawLine(point - Vector2.up / 10, point + Vector2.up / 10, c);
        Debug.DrawLine(point - Vector2.left / 10, point + Vector2.left / 10, c);
    }

    public void AddArchimedForce(Transform waterLevelPoint, float waterDensity)
    {
        List<Vector2> wateredPoints = new List<Vector2>();

        Vector2 avarage = Vector2.zero;

        foreach (var point in points)
        {
            Vector2 worldPoint = transform.TransformPoint(point);

            if (worldPoint.y < waterLevelPoint.position.y)
            {
                wateredPoints.Add(worldPoint);
                avarage += worldPoint;
                DrawCross(worldPoint, Color.green);

            }
            else
            {
                DrawCross(worldPoint, Color.red);
            }
        }

        // With no submerged point there is no division, no lift and no damping.
        if (wateredPoints.Count > 0)
        {
            avarage /= wateredPoints.Count;

            // This is mass per sample times submerged samples, which equals body mass times the
            // submerged fraction. Mass 9 with 9 points, 3 of them under water, gives 3.
            float submergedMass = (Density * Volume / points.Count) * wateredPoints.Count;
            // This is the depth of the mean submerged point, so lift grows as the body sinks
            // further.
            float levelFactor = Mathf.Abs(waterLevelPoint.position.y - avarage.y);

            Vector2 resultantForce = (-Physics2D.gravity) * submergedMass * levelFactor * parentWater.WaterDensity * 0.76f;

            rigidBody.AddForceAtPosition(resultantForce, avarage, ForceMode2D.Force);

            //Apply water damping
            rigidBody.velocity = rigidBody.velocity * 0.99f;
            rigidBody.angularVelocity = rigidBody.angularVelocity * 0.99f;


            DrawCross(avarage, Color.magenta);
            Debug.DrawLine(avarage, new Vector3(avarage.x,waterLevelPoint.position.y,0), Color.cyan);

        }
    }




    void FixedUpdate()
    {
        if (isWatered && parentWater != null)
        {
            AddArchimedForce(parentWater.WaterLevelPoint, parentWater.WaterDensity);
        }
    }
}
