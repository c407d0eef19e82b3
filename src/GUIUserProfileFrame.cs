/*
 * Profile screen. OnShow finds the scene's FaceBookSocial, and RefreshSocialData shows its cached
 * avatar when logged in. It then fills the win and loss counts from UserProfile and a rating
 * percentage from ratingInfo. An avatar that finishes loading later arrives through
 * FaceBookSocial.OnUserAvatarLoadedSuccesfull while the frame is enabled.
 */
using UnityEngine;

public class GUIUserProfileFrame : NGUIFrame
{

    [SerializeField]
    PlayerResourcesInfo ratingInfo;

    [SerializeField]
    NGUIFrameInfo socialFrameInfo;

    [SerializeField]
    UILabel wins;

    [SerializeField]
    UILabel losts;

    [SerializeField]
    UILabel playerRating;

    FaceBookSocial facebookPlatform;
    [SerializeField]
    UITexture profileAvatar;
   

    void OnLogginFacebook(SocialBase obj)
    {
        RefreshSocialData();
    }

    void OnAvatarLoaded(Texture2D obj)
    {
        profileAvatar.mainTexture = obj;
        profileAvatar.Update();
    }

    void OnEnable()
    {
        FaceBookSocial.OnUserAvatarLoadedSuccesfull += OnAvatarLoaded;
    }

    void OnDisable()
    {
        FaceBookSocial.OnUserAvatarLoadedSuccesfull -= OnAvatarLoaded;
    }

    public override void OnShow(object arg = null)
    {
        facebookPlatform = FindObjectOfType<FaceBookSocial>();
        RefreshSocialData();
    }

    public void RefreshSocialData()
    {
            // No avatar is requested here; without a cached one, the texture keeps its previous
            // content.
            if (facebookPlatform!=null && facebookPlatform.IsLoggedIn && facebookPlatform.avatar!=null)
               {
                    OnAvatarLoaded(facebookPlatform.avatar);
               }

            UserProfile profile = FindObjectOfType<UserProfile>();
            // Labels keep their old text when no profile or player data is found.
            if (profile != null && profile.GetPlayerData() != null)
            {
                wins.text = profile.GetPlayerData().racesWin.ToString();
                losts.text = profile.GetPlayerData().racesLost.ToString();

                wins.MarkAsChanged();
                losts.MarkAsChanged();

                // The ratio of resourceAmount to maxValue is scaled by 100 and cast to int, which
                // drops any fraction, then shown with a percent sign.
                playerRating.text = string.Format("{0}%", ((int)((ratingInfo.resourceAmount / ratingInfo.maxValue) * 100f)).ToString());
            }
      }


    void G_GoSocial()
    {
        NGUIFrame.Show(socialFrameInfo);
    }

}
