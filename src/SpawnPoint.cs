using UnityEngine;
using System.Collections;

/// <summary>
/// Spawn points are sorted by world x position.
/// </summary>
public class SpawnPoint : MonoBehaviour, System.Collections.IComparer
{

    public int Compare(object x, object y)
    {
        SpawnPoint e1 = (SpawnPoint)x;      //Type cast
        SpawnPoint e2 = (SpawnPoint)y;      //Type cast
        Vector3 e1Pos = e1.transform.position;
        // CompareTo already returns -1, 0 or 1, so the float casts do not change the result.
        float comparison = (float)e1Pos.x.CompareTo(e2.transform.position.x);
        return (int)comparison;
    }

    // Use this for initialization
    void Start () 
    {
	    
	}
	
	
}
