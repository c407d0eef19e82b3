using UnityEngine;

/// <summary>
/// Asset whose prefabs are loaded from Resources by the asset's own name plus "@" and a key.
/// </summary>
public class LevelDesignChunkInfo : ScriptableObject
{
	public string Path;
	public string Key = "Prefab";

	public GameObject Create(){
		GameObject l = Create(Key, Vector3.zero, Quaternion.identity);
		return l;
	}

	public T Create<T>(){
		GameObject l = Create(Key, Vector3.zero, Quaternion.identity);
		return l == null ? default(T) : l.GetComponent<T>();
	}

	public T Create<T>(string key)
	{
		GameObject l = Create(key, Vector3.zero, Quaternion.identity);
		return l == null ? default(T) : l.GetComponent<T>();
	}

	/// <summary>
	/// Loads Path@Key, leaving out the asset name, and does not instantiate it.
	/// </summary>
	public GameObject LoadResource() {
		GameObject l = Resources.Load<GameObject>(Path + "@" + Key);
		return l;
	}

	/// <summary>
	/// The resource path is name@Key when Path is empty, otherwise Path/name@Key. For example, Path
	/// "Chunks", name "A" and Key "Prefab" give "Chunks/A@Prefab". When no prefab is found, a
	/// warning is logged and null is returned.
	/// </summary>
	public GameObject Create(string Key, Vector3 pos, Quaternion rot){
		GameObject l = null;

		if (Path == string.Empty || Path == string.Empty) {
			l = Resources.Load<GameObject>(name + "@" + Key);
			if (l != null) Debug.Log("Loaded prefab = "+l.name);
		}
		else {
			l = Resources.Load<GameObject>(Path + "/" + name + "@" + Key);
			if (l != null) Debug.Log("Loaded prefab = "+l.name);
		}
	
		if (l == null) {
			Debug.LogWarning("Prefab is missing for " + name);
			return null;
		}
		
		GameObject clone = GameObject.Instantiate(l, pos, rot) as GameObject;
		
		return clone;
	}

	public GameObject Create(string Key){
		return Create(Key, Vector3.zero, Quaternion.identity);
	}

	public Texture LoadIcon(){
		return Resources.Load<Texture>(this.name + "@Icon") as Texture2D;
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
