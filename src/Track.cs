/*
 * In Awake, gathers every SpawnPoint and CheckPoint in the scene, orders the spawn points by x,
 * picks the start and finish checkpoints, and stores the z distance between them as trackLength.
 */
using UnityEngine;
using System.Linq;

public class Track : MonoBehaviour 
{
    public SpawnPoint[] spawnPoints;
    public CheckPoint[] checkPoints;

    public CheckPoint startPoint;
    public CheckPoint finishPoint;

    public float trackLength;

    private void Awake()
    {
        var sPoints = FindObjectsOfType<SpawnPoint>().ToList();

        // The lambda calls a.Compare(b, a), which compares b.x with a.x, so the sort is descending
        // and Reverse makes it ascending. For x values 5, 1 and 3, the sort gives 5, 3, 1 and the
        // reverse gives 1, 3, 5.
        sPoints.Sort((a, b) => { return a.Compare(b , a); });
        sPoints.Reverse();
        spawnPoints = sPoints.ToArray();

        checkPoints = FindObjectsOfType<CheckPoint>();
        // First throws if no checkpoint has IsStart; the same holds below for IsFinish.
        startPoint = checkPoints.Where(t => t.IsStart == true).First();
        finishPoint = checkPoints.Where(t => t.IsFinish == true).First();

        trackLength = TrackDistance();
    }

    public float TrackDistance()
    {
       // Only z counts: a start at z 10 and a finish at z 510 give 500, and a finish behind the
       // start gives a negative length.
       float dist = finishPoint.transform.position.z - startPoint.transform.position.z;
       return dist;
    }
    
	// Update is called once per frame
	void Update () 
    {
	    
	}
}
