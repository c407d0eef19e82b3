/*
 * Loads a DBase asset named "DB" from Resources and serves its items, either filtered by type or
 * found by name. A DBItem locates its prefab at "Path/name@key", or at "name@key" when Path is
 * empty. Create stamps each clone with a GameItemResource that points back to the item.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public static class DB{

    public static List<DBItem> _items = new List<DBItem>();
    
    /// <summary>
    /// Loads the DB on each call and returns a new list of the items that are T or derived from T,
    /// in array order. For example, GetDBItems&lt;AppModuleInfo&gt;() also yields MusicModuleInfo
    /// items.
    /// </summary>
    public static IEnumerable<T> GetDBItems<T>() where T : DBItem{

        List<T> list = new List<T>();
        foreach (DBItem item in DBase.GetDB().items)
        {
            var typedItem = item as T;
            if (typedItem!=null)
            {
                list.Add(typedItem);
            }

        }
        return list;

    }

    /// <summary>
    /// Linear search by asset name. The first exact, case-sensitive match wins, or null if none
    /// matches.
    /// </summary>
    public static DBItem GetDBItem(string objname){
        foreach (var item in DBase.GetDB().items)
        {
            if (item.name.Equals(objname)){
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the sequence itself when it already is a T[], with no copy; otherwise ToArray builds
    /// a new array. Null throws.
    /// </summary>
    public static T[] ConvertToArray<T>(this IEnumerable<T> enumerable)
    {
        if (enumerable==null){
            throw new ArgumentNullException("enumerable");
        }

        return enumerable as T[] ?? enumerable.ToArray();
    }

    public static void CreateDBItemsDB(){
    }

    /// <summary>
    /// Resources.Load returns null when no T exists at the path.
    /// </summary>
    public static DBItem Load<T>(string path) where T : DBItem {
        return Resources.Load<T>(path);
    }

}

[Serializable]
public class DBItem : ScriptableObject{
    public string Path;
	/// <summary>
	/// Key used by the parameterless Create overloads and by LoadResource.
	/// </summary>
	public string Key = "Prefab";
	
    /// <summary>
    /// Built from the asset name: an item named Sword gives "Sword@Title".
    /// </summary>
    public string Title{
        get{
            return this.name+"@Title";
        }
    }

    public string Description{
        get{
            return this.name+"@Description";
        }
    }

	/// <summary>
	/// Creates GameObject from the item.
	/// </summary>
	public GameObject Create(){
		return Create(Key, Vector3.zero, Quaternion.identity);
    }

    /// <summary>
    /// Creates GameObject with Key="Prefab" and returns T component of this GameObject
    /// </summary>
    public T Create<T>(){
        GameObject instance = Create(Key, Vector3.zero, Quaternion.identity);
        return instance == null ? default(T) : instance.GetComponent<T>();
    }

    /// <summary>
    /// Creates GameObject with Key = "key" and returns T component of this GameObject
    /// </summary>
    public T Create<T>(string key){
		GameObject instance = Create(key, Vector3.zero, Quaternion.identity);
        return instance == null ? default(T) : instance.GetComponent<T>();
    }

    /// <summary>
    /// Loads "Path@Key" without the item name, so it resolves a different asset than Create does.
    /// </summary>
    public GameObject LoadResource(){
		return Resources.Load<GameObject>(Path + "@" + Key);
    }

    /// <summary>
    /// Example: Path "Items", name "Sword" and key "Prefab" load "Items/Sword@Prefab". A missing
    /// prefab logs a warning and returns null.
    /// </summary>
    public GameObject Create(string key, Vector3 pos, Quaternion rot){
		GameObject prefab = null;

		if (Path == string.Empty){
			prefab = Resources.Load<GameObject>(name+"@"+key);
		}
		else{
			prefab = Resources.Load<GameObject>(Path+"/"+name+"@"+key);
		}
	
		if (prefab == null){
			Debug.LogWarning("Prefab is missing for "+name);
			return null;
		}
		
		GameObject clone = GameObject.Instantiate(prefab,pos, rot) as GameObject;
        // Reuses a GameItemResource already on the prefab or adds one, so each clone can report
        // the DBItem that made it.
        if (clone.GetComponent<GameItemResource>() == null){
            GameItemResource itemResource = clone.AddComponent<GameItemResource>();
            itemResource.SetItem(this);
        }
        else{
            GameItemResource itemResource = clone.GetComponent<GameItemResource>();
            itemResource.SetItem(this);
        }

		return clone;
	}

	/// <summary>
	/// Creates GameObject from the item.
	/// </summary>
	public GameObject Create(string key){
		return Create(key, Vector3.zero, Quaternion.identity);
	}
	
	/// <summary>
	/// Icon lookup ignores Path and uses "name@Icon".
	/// </summary>
	public Texture LoadIcon(){
        return Resources.Load<Texture>(name + "@Icon") as Texture2D;
	}
}

[Serializable]
public class DBase : ScriptableObject{
    [SerializeField]
    public DBItem[] items;

    /// <summary>
    /// Every DB query goes through this load of the Resources asset named DB.
    /// </summary>
    public static DBase GetDB(){
        return Resources.Load<DBase>("DB");

    }

    public void SyncDatabse(){

    }
}
