using UnityEngine;

/// <summary>
/// Inspector settings only. Sizes are in world units, with defaults of 200 per level and 50 per
/// chunk.
/// </summary>
public class LevelGenerator : MonoBehaviour {

    public GameObject mainSceneObject;

    public GameObject[] MustHaveObjects;

    public LevelChunkSet levelChukSet;

    public Vector3 levelDirection;
    public int levelSizeInUnits = 200;
    public int levelChunkSizeInUnits = 50;

	// Use this for initialization
	void Start () {

    }

    // Update is called once per frame
    void Update () {

    }
}
