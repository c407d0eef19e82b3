/*
 * Floats a rigidbody by sampling points across it and pushing up at the submerged ones. Start
 * caches the Rigidbody before building the points, because FindPoints divides the mass by the
 * bounds volume. A water trigger sets isWatered and parentWater. On each FixedUpdate where both
 * are set, AddArchimedForce finds the points below the water level point and applies one net
 * vertical force at their average.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Boyansy3DBody : MonoBehaviour
{
    public GameObject waterStayObject;
    public bool isWatered { get; set; }
    public float Density;
    Rigidbody rigidBody;
    public int numBodySectors = 3;

    List<Vector3> points = new List<Vector3>();
    [SerializeField]
    private Transform pointsRoot;

    /// <summary>
    /// Fills points from an even grid inside the collider's world bounds, or from the children of
    /// pointsRoot. Each point is stored in local space so it follows the body as it moves and
    /// turns. With 3 sectors the grid has 27 cell centers, with x at min.x + size.x/3 times 0.5,
    /// 1.5 or 2.5. Volume comes from the bounds in both cases.
    /// </summary>
    private void FindPoints()
    {
        points.Clear();
        var collider = GetComponent<Collider>();
        var bounds = collider.bounds;

        if (pointsRoot == null)
        {
            for (int x = 0; x < numBodySectors; x++)
            {
                for (int y = 0; y < numBodySectors; y++)
                {
                    for (int z = 0; z < numBodySectors; z++)
                    {
                        var worldX = bounds.min.x + (bounds.size.x / numBodySectors) * (0.5f + x);
                        var worldY = bounds.min.y + (bounds.size.y / numBodySectors) * (0.5f + y);
                        var worldZ = bounds.min.z + (bounds.size.z / numBodySectors) * (0.5f + z);

                        var localPoint = transform.InverseTransformPoint(new Vector3(worldX, worldY, worldZ));
                        points.Add(localPoint);
                    }
                }
            }
        }
        else
        {
            foreach (Transform point in pointsRoot)
            {
                var localPoint = transform.InverseTransformPoint(point.position);
                points.Add(localPoint);
            }
        }

        Volume = bounds.size.x * bounds.size.y * bounds.size.z;
        Density = rigidBody.mass / Volume;
    }

    public float Volume = 100f;

    public Water3DObj parentWater;

    void Start()
    {
        rigidBody = GetComponent<Rigidbody>();
        FindPoints();
    }

    public void DrawCross(Vector3 point, Color c)
    {
    }

    /// <summary>
    /// Each submerged point stands for an equal share of Volume and mass. Take a 1x1x1 bounds, mass
    /// 27 and 9 of 27 points under water: the volume share is 0.333 and the mass share is 9.
    /// Gravity is then 88.29 and buoyancy 9.81*0.333*1000 = 3270, so the up force is (3270 -
    /// 88.29)*0.975, about 3102. With no points under water no force is applied.
    /// </summary>
    public void AddArchimedForce(Transform waterLevelPoint, float waterDensity)
    {
        List<Vector3> pointsInWater = new List<Vector3>();

        Vector3 averageCenterInWater = Vector3.zero;
        foreach (var point in points)
        {
            Vector3 worldPoint = transform.TransformPoint(point);
            if (worldPoint.y < waterLevelPoint.position.y)
            {
                pointsInWater.Add(worldPoint);
                averageCenterInWater += worldPoint;
                DrawCross(worldPoint, Color.green);
            }
            else
            {
                DrawCross(worldPoint, Color.red);
            }
        }

        if (pointsInWater.Count > 0)
        {
            averageCenterInWater /= pointsInWater.Count;

            float bodyArchVolume = (Volume / points.Count) * pointsInWater.Count;
            float bodyArchMass = (rigidBody.mass / points.Count) * pointsInWater.Count;
            float gravityForce = 9.81f * bodyArchMass;
            float buoyancyForce = 9.81f * bodyArchVolume * parentWater.WaterDensity;

            float delta = Mathf.Abs(buoyancyForce - gravityForce);
            // When the two forces differ by 350 or less, buoyancy is dropped and only the downward
            // share remains.
            if (delta <= 350f)
            {
                buoyancyForce = 0f;
            }

            var forceVector = ((buoyancyForce - gravityForce) * Vector3.up * 0.975f);

            this.rigidBody.AddForceAtPosition(forceVector, averageCenterInWater, ForceMode.Force);
            // Velocities are scaled by 0.97 on every physics step while any point is submerged.
            this.rigidBody.velocity *= 0.97f;
            this.rigidBody.angularVelocity *= 0.97f;

            DrawCross(averageCenterInWater, Color.magenta);
            Debug.DrawLine(averageCenterInWater, new Vector3(averageCenterInWater.x, waterLevelPoint.position.y, averageCenterInWater.z), Color.cyan);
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
