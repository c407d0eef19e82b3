using System;
using Facebook.Unity;
using UnityEngine;

// Facebook sign-in with the player's name and picture, sharing and friend invites.
public class FaceBookSocial : SocialSharebleBase
{
    public static FaceBookSocial Instance;

    public static event Action<Texture2D> OnUserAvatarLoadedSuccesfull;

    [SerializeField]
    string gameLink = "https://play.example/app";

    [SerializeField]
    string inviteMessage = "Race me on the water!";

    public Texture2D avatar { get; private set; }

    public string userName { get; private set; }

    public bool IsLoggedIn
    {
        get { return FB.IsLoggedIn; }
    }

    void Awake()
    {
        Instance = this;
        FB.Init(OnInit);
    }

    // A session signed in earlier (before a scene load) is picked up again.
    void OnInit()
    {
        if (FB.IsLoggedIn)
            OnLogin(true);
    }

    public void Login()
    {
        FB.LogInWithReadPermissions(new[] { "public_profile", "user_friends" }, OnLogin);
    }

    void OnLogin(bool loggedIn)
    {
        if (loggedIn)
            FB.API("/me?fields=name", OnUserData);
    }

    // Login success is announced once the name is known.
    void OnUserData(GraphResult result)
    {
        userName = (string)result.ResultDictionary["name"];
        RaiseLoginSucces();
        GetAvatar();
    }

    public void GetAvatar()
    {
        FB.API("/me/picture?type=square", OnAvatar);
    }

    void OnAvatar(GraphResult result)
    {
        avatar = result.Texture;
        if (OnUserAvatarLoadedSuccesfull != null)
            OnUserAvatarLoadedSuccesfull(avatar);
    }

    public override void Share()
    {
        Share(gameLink, string.Empty, string.Empty);
    }

    public void Share(string link, string text, string description)
    {
        FB.ShareLink(link, text, description);
    }

    public void InviteFriends()
    {
        FB.AppRequest(inviteMessage);
    }

    public void InviteFriends(string appLink)
    {
        FB.AppInvite(appLink);
    }
}
