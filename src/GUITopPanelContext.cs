/*
 * Top panel showing the player's name from UserProfile and, when the scene's FaceBookSocial is
 * active and logged in, the avatar. Each update hides the avatar first. OnAvatarLoaded shows it
 * again, either right away when an avatar is cached or later when
 * FaceBookSocial.OnUserAvatarLoadedSuccesfull fires. A profile-loaded event reruns UpdateInfo, and
 * the two buttons open the shop and profile frames.
 */
using UnityEngine;

public class GUITopPanelContext : GUIContextFrame {
	
    [SerializeField]
    NGUIFrameInfo shopFrameInfo;

    [SerializeField]
    NGUIFrameInfo profileFrameInfo;

    [SerializeField]
    UILabel playerName;

    [SerializeField]
    UITexture localPlayerAvatar;
	
    UserProfile profile;

    public override void OnShow(object arg = null)
    {
        profile = FindObjectOfType<UserProfile>();
        UpdateInfo();
    }

    private void UpdateInfo()
    {
        localPlayerAvatar.gameObject.SetActive(false);
        // profile is found only in OnShow, so UpdateInfo leaves the name unchanged when no profile
        // existed at the last show.
        if (profile != null)
        {
            playerName.text = profile.playerName;
        }
        var socialPlatform = FindObjectOfType<FaceBookSocial>();
        var isSocialLoggedIn = socialPlatform != null && socialPlatform.isActiveAndEnabled && socialPlatform.IsLoggedIn;
        // With no avatar yet, it requests one and waits for the loaded event; otherwise it shows
        // the cached avatar at once.
        if (isSocialLoggedIn && socialPlatform.avatar==null)
        {
            socialPlatform.GetAvatar();
        }
        else if (isSocialLoggedIn)
        {
            OnAvatarLoaded(socialPlatform.avatar);
        }
    }

    void OnEnable()
    {
        FaceBookSocial.OnUserAvatarLoadedSuccesfull += OnAvatarLoaded;
        UserProfile.OnUserProfileLoaded += UpdateInfo;
    }

    void OnDisable()
    {
        FaceBookSocial.OnUserAvatarLoadedSuccesfull -= OnAvatarLoaded;
        UserProfile.OnUserProfileLoaded -= UpdateInfo;
    }

    void OnAvatarLoaded(Texture2D obj)
    {
        localPlayerAvatar.gameObject.SetActive(true);
        localPlayerAvatar.mainTexture = obj;
        localPlayerAvatar.Update();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("OnAvatarLoaded");
    }

    public void G_DisplayShop()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("G_DisplayShop");
        NGUIFrame.Show(shopFrameInfo);
    }

    public void G_DisplayProfile()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("G_DisplayProfile");
        NGUIFrame.Show(profileFrameInfo);
    }
}
