/*
 * Keeps one persistent object that, while not yet ready, destroys its children and creates one
 * child per AppModuleInfo in the database, each named after its item. It then raises
 * onModulesLoaded. Later copies destroy themselves, and on scene loads the event is raised again
 * for the existing modules.
 */
using System;
using UnityEngine;
using Freaky.Unity;



[System.Serializable]
public class AppModuleInfo : DBItem
{

}

public class AppModules : MonoBehaviour {

	public static event Action onModulesLoaded; 
	[SerializeField] bool isFullGame;
	public bool isFullVersion{
        get{
            return isFullGame;
        }
    }
    
    public static AppModules instance;

	/// <summary>
	/// Set by Load. While false, Awake and OnLevelWasLoaded rebuild the modules; being serialized,
	/// a true value set in the Inspector skips loading.
	/// </summary>
	[SerializeField] bool IsReady = false;
	
	void Awake(){
		if (instance != null && instance!=this) {
			// A second copy from a reloaded scene removes its whole GameObject, so the first
			// instance and its children remain.
			DestroyImmediate(this.gameObject);
			return;
		}
		instance = this;
        Application.runInBackground=true;
        if (!IsReady){ //When starting the game for the first time initialize the modules
            Clear();
            Load();    
        }
        DontDestroyOnLoad(this.gameObject);
	}

    void OnLevelWasLoaded(int ID){ //We have to initializea again modules if the user has changed the scene
        if (!IsReady){ 
            Clear();
            Load();    
        }else if (onModulesLoaded!=null){ //else use the result
            onModulesLoaded();
        }
    }

    void Clear(){
        // Goes backwards because each immediate destroy shrinks childCount.
        for (int i = transform.childCount - 1; i >= 0; i--) {
            DestroyImmediate(transform.GetChild(i).gameObject);
        }
    }

    void Load(){
        var list = DB.GetDBItems<AppModuleInfo>();
        foreach (var item in list)
        {
            GameObject g = item.Create("Prefab");
            // Create returns null when the prefab is missing, and such items are skipped.
            if (g!=null){
                g.transform.parent = transform;
                g.gameObject.name = item.name;
            }
        }
        IsReady=true;
        if (onModulesLoaded!=null){
            onModulesLoaded();
        }
    }
}
