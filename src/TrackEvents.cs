using UnityEngine;

/// <summary>
/// Plays win or lose sounds at the local player's jet ski position.
/// </summary>
public class TrackEvents : MonoBehaviour
{
    [SerializeField]
    private AudioClip failFinishSound;
    [SerializeField]
    private AudioClip winFinishSound;

    void OnPlayerWin(GamePlayer obj)
    {
        if (winFinishSound != null)
        {
            Vector3 views = obj.playerJetSki.transform.position;
            AudioSource.PlayClipAtPoint(winFinishSound, views, 0.95f);
        }

    }

    void OnPlayerLost(GamePlayer obj)
    {
        if (failFinishSound != null)
        {
            Vector3 views = obj.playerJetSki.transform.position;
            AudioSource.PlayClipAtPoint(failFinishSound, views, 0.95f);
        }

    }

    /// <summary>
    /// Subscribing in OnEnable and removing in OnDisable stops the static events from calling a
    /// destroyed object.
    /// </summary>
    void OnEnable()
    {
        Ride.onLocalPlayerWin += OnPlayerWin;
        Ride.onLocalPlayerLost += OnPlayerLost;
    }

    void OnDisable()
    {
        Ride.onLocalPlayerWin -= OnPlayerWin;
        Ride.onLocalPlayerLost -= OnPlayerLost;
    }
}
