using System;
using UnityEngine;

// Google Play sign-in, leaderboard and achievements through Unity's Social API.
public class GoogleSocial : SocialBase
{
    public static event Action<bool> onLogin;

    public bool isSucces
    {
        get { return Social.localUser.authenticated; }
    }

    public void Login()
    {
        Social.localUser.Authenticate(OnAuthenticated);
    }

    void OnAuthenticated(bool succes)
    {
        if (succes)
        {
            Debug.Log("Google Play: signed in as " + Social.localUser.userName);
            RaiseLoginSucces();
        }
        if (onLogin != null)
            onLogin(succes);
    }

    // Unity's Social API opens the platform's leaderboard screen, which lists every board.
    public void ShowLeaderBoard(string id)
    {
        Social.ShowLeaderboardUI();
    }

    public void DisplayAchivementsUI()
    {
        Social.ShowAchievementsUI();
    }

    public void ReportHighScore(long score, string board)
    {
        Social.ReportScore(score, board, OnScoreReported);
    }

    void OnScoreReported(bool succes)
    {
        Debug.Log("Google Play: score reported " + succes);
    }
}
