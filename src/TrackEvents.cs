/*
 * Plays a win or fail clip at volume 0.95 at the local player's jet ski position when Ride reports
 * the race result. A clip left unassigned is skipped, and the subscriptions live only while the
 * component is enabled.
 */
using UnityEngine;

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
            AudioSource.PlayClipAtPoint(winFinishSound, obj.playerJetSki.transform.position, 0.95f);
        }

    }

    void OnPlayerLost(GamePlayer obj)
    {
        if (failFinishSound != null)
        {
            AudioSource.PlayClipAtPoint(failFinishSound, obj.playerJetSki.transform.position, 0.95f);
        }

    }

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
