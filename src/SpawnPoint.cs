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
        return e1.transform.position.x.CompareTo(e2.transform.position.x);
    }

    // Use this for initialization
    void Start () 
    {
	    
	}
	
	
}
