/*
 * Shares the local player's race result. It builds a line from the localized caption, level-pack
 * title, localized level ID, finish position and finish time, then posts it with the localized
 * description through the scene's FaceBookSocial. If there is no FaceBookSocial or it isn't logged
 * in, nothing happens.
 */
using UnityEngine;

public class ShareFacebookButton : MonoBehaviour {

    public string Link;
    public string AppID = "YOUR_FACEBOOK_APP_ID";
    public string Picture = "http://images.clipartpanda.com/smiley-face-clip-art-thumbs-up-large-Smiley-Face-making-Thumbs-Up-0-16636.png";
    public string Name = "Ball to Wall";
    public string Caption = "My new Score in Ball2Wall Game is 99. Can u beat it?";
    public string Description = "Enjoy this free game! Challenge yourself and your friends.";



    void G_Share()
    {
        Ride ride = FindObjectOfType<Ride>();
        // This expects a Ride in the scene and a current story level, and uses the level ID string
        // as a localization key.
        string mapName = Localization.Localize(StoryLineLevelInfo.GetCurrentLevel().ID.ToString());
        string packName = Localization.Localize(StoryLineLevelInfo.getParentLevelPack(StoryLineLevelInfo.GetCurrentLevel()).Title);
        string pos = ride.GetLocalPlayer().finishPosition.ToString();

        string time = ride.GetLocalPlayer().finishTime.ToString();

        string myTxt = string.Format("{0} {1} : {2} - {3} - {4}", Localization.Localize(Caption), packName, mapName, pos, time);
        FaceBookSocial fb =  FindObjectOfType<FaceBookSocial>();
        if (fb != null && fb.IsLoggedIn)
        {
            fb.Share(Link,myTxt,Localization.Localize(Description));
        }
    }

    string EscapeSpaces(string val)
    {
        return val.Replace(" ", "%20");
    }
}
