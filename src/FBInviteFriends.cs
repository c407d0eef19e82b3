/*
 * Shows the invite-friends UI once a social login succeeds, listening for logins only while
 * enabled. The invite action uses a FaceBookSocial found in the scene if one exists; otherwise it
 * opens the social menu frame so the player can log in. Either path records an analytics design
 * event.
 */
using UnityEngine;

public class FBInviteFriends : MonoBehaviour {

    [SerializeField]
    NGUIFrameInfo socialmenu;

    [SerializeField]
    GameObject inviteFriendRoot;

    [SerializeField]
    private string appLink = "https://www.facebook.com/games/jetskiracingclub/?fbs=106";

    void OnLogin(SocialBase obj)
    {
        inviteFriendRoot.SetActive(true);
    }

    void OnEnable()
    {
        SocialBase.onLoginSucces += OnLogin;
    }

    void OnDisable()
    {
        SocialBase.onLoginSucces -= OnLogin;
    }

    void G_Invite()
    {
        FaceBookSocial fb = FindObjectOfType<FaceBookSocial>();
        if (fb != null)
        {
            fb.InviteFriends();
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("G_Invite from main menu clicked");

        }
        else
        {
            NGUIFrame.Show(socialmenu);

            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Display social frame to login");

        }
    }



}
