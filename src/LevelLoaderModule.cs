using UnityEngine;

public class LevelLoaderModule : MonoBehaviour {
    public static LevelLoaderModule Instance; //Singleton property

    public NGUIFrameInfo levelLoadFrame; //Shows a progress bar
    public NGUIFrame frm;
    /// <summary>
    /// Returns 0 until a load has started, then the AsyncOperation progress from 0 to 1.
    /// </summary>
    public float Progress{//MAIN PROPERTY
        get{
            if (load==null){
                return 0;
            }
            return load.progress;
        }
    }
    private bool isLoading;
    private bool doneLoading;
    private bool allowLoading;
    private AsyncOperation load; //In this instance we will use Asyncro loadings for performance purposes

    /// <summary>
    /// A later instance destroys its own object, so only the first one survives scene changes.
    /// </summary>
    void Awake(){ //Singleton Pattern
        if (Instance != null){
            DestroyImmediate(this.gameObject);
            return;
        }
        Instance=this;
        DontDestroyOnLoad(gameObject);
    }
    /// <summary>
    /// Shows the loading frame first, then starts the asynchronous load that Progress reports.
    /// </summary>
    public void LoadLevel(int id){
        NGUIFrame.Show(levelLoadFrame, this);
        load=Application.LoadLevelAsync(id);
    }
    public void LoadLevel(string lvlName){
        NGUIFrame.Show(levelLoadFrame, this);
        load=Application.LoadLevelAsync(lvlName);
    }
}
