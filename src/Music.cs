/*
 * Keeps one music AudioSource alive across scene loads and swaps its clip on each load. The
 * "_Main" scene gets mainLevelMusic and any other named scene gets inGameMusicClip.
 */
using UnityEngine;

public class Music : MonoBehaviour 
{
	public Object mainGameSceneLevel;
	public AudioClip mainLevelMusic;
    public AudioClip inGameMusicClip;

    [SerializeField]
    AudioSource _source;

    [SerializeField]
    float Volume = 0.4f;
    
	public static Music Instance;

	void OnLevelWasLoaded(int ID)
	{
			OnChangeMusic();
	}

	void OnChangeMusic()
	{
		_source.Stop();
		// If the scene name is empty, the method returns and the source stays stopped.
		if(Application.loadedLevelName != string.Empty && Application.loadedLevelName == "_Main")
		{
			_source.clip = mainLevelMusic;
		}
		else if(Application.loadedLevelName != string.Empty && Application.loadedLevelName != "_Main")
		{
			_source.clip = inGameMusicClip;
        }
        else
        {
            return;
        }
        
        _source.Play();
	}
	
	void Awake ()
	{
		
		// A copy that comes in with a newly loaded scene destroys itself, so the first instance
		// keeps playing.
		if(Instance != null && Instance != this)
		{
			DestroyImmediate(gameObject);
		}
        else
        {
            Instance = this;
            
            DontDestroyOnLoad(gameObject);
        }
	}
    
	void OnEnable ()
	{
	   
	}
	void OnDisable()
	{
	
	}
}
