/*
 * On each Awake, destroys this object's children and instantiates one child per GameModuleInfo in
 * the database, named after its item, then raises onGameModulesLoaded. There is no singleton or
 * readiness flag, so every copy in each scene rebuilds.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GameModuleInfo : DBItem
{
}

public class GameModules : MonoBehaviour {

	public static event Action onGameModulesLoaded;
	
	void Awake(){
        //GameModules are just for conveniance
        Clear();
        Load();    
    }

	// Use this for initialization
	void Start () {
	
	}

    void Clear(){
        for (int i = transform.childCount - 1; i >= 0; i--) {
            DestroyImmediate(transform.GetChild(i).gameObject);
        }
    }

    void Load(){
        var list = DB.GetDBItems<GameModuleInfo>();
        foreach (var item in list)
        {
            GameObject g = item.Create("Prefab");
            g.transform.parent = transform;
            g.gameObject.name = item.name;
        }
        if (onGameModulesLoaded!=null){
            onGameModulesLoaded();
        }
    }
}
