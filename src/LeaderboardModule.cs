/*
 * While enabled, posts a resource amount to a Google leaderboard at the end of each race.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardModule : MonoBehaviour 
{
    [SerializeField]
    PlayerResourcesInfo resourceToPost;

    [SerializeField]
    string leaderboarKey = string.Empty;

    /// <summary>
    /// The race order is ignored. The amount is cast to long, which drops any fraction, so 12.9
    /// posts 12. Nothing is posted unless GoogleSocial reports isSucces.
    /// </summary>
    void OnPostToLeaderboard(List<GamePlayer>raceOrder)
    {
        GoogleSocial google = FindObjectOfType<GoogleSocial>();
        if (google.isSucces)
        {
            google.ReportHighScore((long)resourceToPost.resourceAmount, leaderboarKey);
        }
    }

    void OnEnable()
    {
        Ride.onRaceFinish += OnPostToLeaderboard;
    }

    void OnDisable()
    {
        Ride.onRaceFinish -= OnPostToLeaderboard;
    }

    public static LeaderboardModule instance;

	// Use this for initialization
	void Awake () 
	{
    }
	
	void Start () 
	{
	
	}


    void Update()
    {
    }
}
