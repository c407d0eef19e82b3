/*
 * A ScriptableObject whose prefab is found in Resources at "Path/name@key", or at "name@key" when
 * Path is empty, and instantiated at a given position and rotation. A successful load logs the
 * prefab name. A missing prefab logs a warning, and every Create overload then returns null or
 * default(T).
 */
using UnityEngine;

public class LevelDesignChunkInfo : ScriptableObject
{
	public string Path;
	public string Key = "Prefab";

	public GameObject Create(){
		return Create(Key, Vector3.zero, Quaternion.identity);
	}

	public T Create<T>(){
		GameObject instance = Create(Key, Vector3.zero, Quaternion.identity);
		return instance == null ? default(T) : instance.GetComponent<T>();
	}

	public T Create<T>(string key)
	{
		GameObject instance = Create(key, Vector3.zero, Quaternion.identity);
		return instance == null ? default(T) : instance.GetComponent<T>();
	}

	public GameObject LoadResource() {
		return Resources.Load<GameObject>(Path + "@" + Key);
	}

	/// <summary>
	/// Same lookup as DBItem.Create, but the clone gets no GameItemResource.
	/// </summary>
	public GameObject Create(string key, Vector3 pos, Quaternion rot){
		GameObject prefab = null;

		if (Path == string.Empty) {
			prefab = Resources.Load<GameObject>(name + "@" + key);
			if (prefab != null) Debug.Log("Loaded prefab = "+prefab.name);
		}
		else {
			prefab = Resources.Load<GameObject>(Path + "/" + name + "@" + key);
			if (prefab != null) Debug.Log("Loaded prefab = "+prefab.name);
		}
	
		if (prefab == null) {
			Debug.LogWarning("Prefab is missing for " + name);
			return null;
		}
		
		return GameObject.Instantiate(prefab, pos, rot) as GameObject;
	}

	public GameObject Create(string key){
		return Create(key, Vector3.zero, Quaternion.identity);
	}

	/// <summary>
	/// Ignores Path: an asset named Chunk1 loads "Chunk1@Icon".
	/// </summary>
	public Texture LoadIcon(){
		return Resources.Load<Texture>(this.name + "@Icon") as Texture2D;
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
