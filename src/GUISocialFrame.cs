/*
 * Social screen for Facebook, Google Play and Everyplay. OnShow finds the platform components in
 * the scene, then RefreshSocialData shows either the logged-in view or the login buttons for each
 * network. A login event from either network refreshes both views again. The G_ handlers forward
 * to the platforms found in OnShow, so they assume OnShow has run, and most of them log a design
 * event.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class GUISocialFrame : NGUIFrame
{
    [SerializeField]
    GameObject activeSocialRoot;

    [SerializeField]
    GameObject activeSocialButtonsRoot;

    [SerializeField]
    GameObject facebookRoot;

    [SerializeField]
    GameObject facebookButtonsRoot;

    FaceBookSocial facebookPlatform;
    GoogleSocial googleplayPlatform;
    EveryPlaySocial everyPlay;

    [SerializeField]
    string communityLink = "https://community.example/page/";

    [SerializeField]
    string appLink = "https://fb.me/APP_LINK_ID";

    [SerializeField]
    string gpLeaderboardID = "LEADERBOARD_ID";

    void OnEnable()
    {
        SocialBase.onLoginSucces += OnLogginFacebook;
        GoogleSocial.onLogin += OnLoggigGP;
    }

    void OnDisable()
    {
        SocialBase.onLoginSucces -= OnLogginFacebook;
        GoogleSocial.onLogin -= OnLoggigGP;
    }

    void RefreshSocialData()
    {
        // Facebook state is read from FaceBookSocial.Instance, not from the facebookPlatform
        // field, while Google Play state uses the field found in OnShow.
        facebookRoot.SetActive(FaceBookSocial.Instance.IsLoggedIn);
        facebookButtonsRoot.SetActive(!FaceBookSocial.Instance.IsLoggedIn);

        // Each pair is set to opposite states, so exactly one root of the pair is visible.
        activeSocialRoot.SetActive(googleplayPlatform.isSucces);
        activeSocialButtonsRoot.SetActive(!googleplayPlatform.isSucces);
    }


    void OnLogginFacebook(SocialBase obj)
    {
        RefreshSocialData();
        GameAnalytics.NewDesignEvent("OnLoginFacebook");
    }

    void OnLoggigGP(bool obj)
    {
        RefreshSocialData();
        GameAnalytics.NewDesignEvent("OnLoginGooglePlay");
    }

    public override void OnShow(object arg = null)
    {
        facebookPlatform = FindObjectOfType<FaceBookSocial>();
        googleplayPlatform = FindObjectOfType<GoogleSocial>();
        everyPlay = FindObjectOfType<EveryPlaySocial>();
        RefreshSocialData();
    }

    public override void OnHide()
    {
        base.OnHide();
    }

    void G_LoginFacebook()
    {
        facebookPlatform.Login();
        GameAnalytics.NewDesignEvent("G_LoginFacebook");
    }

    void G_LoginGooglePlay()
    {
        // Unlike the other handlers, this one logs no design event.
        googleplayPlatform.Login();
    }

    void G_ShowEveryPlay()
    {
        // Calls Everyplay directly; the everyPlay field is not used here.
        Everyplay.Show();
        GameAnalytics.NewDesignEvent("G_ShowEveryPlay");
    }

    void G_GPGSLeaderboard()
    {
        googleplayPlatform.ShowLeaderBoard(gpLeaderboardID);
        GameAnalytics.NewDesignEvent("G_ShowGoogleLeaderBoard");
    }

    void G_GPGSAchievements()
    {
        googleplayPlatform.DisplayAchivementsUI();
        GameAnalytics.NewDesignEvent("G_ShowGoogleAchivements");
    }

    void G_FacebookShareGameLink()
    {
        facebookPlatform.Share();
        GameAnalytics.NewDesignEvent("G_FacebookShareGameLink");
    }

    void G_FacebookLike()
    {
        // Opens communityLink through Application.OpenURL instead of calling the Facebook
        // platform.
        Application.OpenURL(communityLink);
        GameAnalytics.NewDesignEvent("G_FacebookLike");
    }

    void G_Invite()
    {
        facebookPlatform.InviteFriends(appLink);
        GameAnalytics.NewDesignEvent("G_FacebookInviteFriends");
    }

}
