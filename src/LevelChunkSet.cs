using UnityEngine;

/// <summary>
/// Chooses level chunks at random and tries to avoid picking the same one twice in a row.
/// </summary>
public class LevelChunkSet : ScriptableObject
{
    public LevelDesignChunkInfo startChunk;
    public LevelDesignChunkInfo finishChunk;
    [SerializeField]
    private LevelDesignChunkInfo[] chunks;
    private LevelDesignChunkInfo lastSelected;
    
    public LevelDesignChunkInfo GetRandomChunk()
    {
        // Range with int arguments excludes the top value, so the index stays inside the array; an
        // empty array throws.
        LevelDesignChunkInfo resultChunk = chunks[UnityEngine.Random.Range(0 , chunks.Length)];

        if (lastSelected == null)
        {
            lastSelected = resultChunk;
        }
        else
        {
            //if result chunk equals to last selected , will be selected another chunk
            if (lastSelected.Equals(resultChunk) && chunks.Length > 1)
            {
                // Chooses again on a repeat; a single chunk is returned again.
                resultChunk = GetRandomChunk();
            }
        }

        lastSelected = resultChunk;
        return resultChunk;

    }

}
