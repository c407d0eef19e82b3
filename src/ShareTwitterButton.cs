/*
 * Opens the Twitter tweet-intent page in the browser with a prefilled message. The message holds
 * the caption, pack title, level number, finish position and time, followed by the tag text, the
 * localized description and the store link. Unlike the Facebook button, the level appears as
 * "Level No." plus its raw ID, not localized.
 */
using UnityEngine;

public class ShareTwitterButton : MonoBehaviour {

    [SerializeField]
    private string appLink = " https://play.google.com/store/apps/details?id=com.LannoRex.JetSkiRacingClub ";
    [SerializeField]
    private string Caption = "newResultShareKey";
    [SerializeField]
    private string Description = "deskShareKeyFb";

    private const string Address = "http://twitter.com/intent/tweet";

    [SerializeField]
    private string tag = "#jetskiracingclub #android ";

    void G_Share()
    {
        Ride ride = FindObjectOfType<Ride>();
        string mapName = "Level No." + StoryLineLevelInfo.GetCurrentLevel().ID.ToString();
        string packName = Localization.Localize(StoryLineLevelInfo.getParentLevelPack(StoryLineLevelInfo.GetCurrentLevel()).Title);
        string pos = ride.GetLocalPlayer().finishPosition.ToString();
        string time = ride.GetLocalPlayer().finishTime.ToString();
        string myTxt = string.Format("{0} {1} : {2} - {3} - {4} ", Localization.Localize(Caption), packName, mapName, pos, time);

        Application.OpenURL(
                    Address +
                    "?" + WWW.EscapeURL("text") + "=" + WWW.EscapeURL(myTxt + tag + Localization.Localize(Description) + "%20" + appLink) +
                    "&amp;" + WWW.EscapeURL("url") + "=" + WWW.EscapeURL("\t") +
                    "&amp;" + WWW.EscapeURL("related") + "=" + WWW.EscapeURL("\t") +
                    "&amp;" + WWW.EscapeURL("lang") + "=" + WWW.EscapeURL("en"));
    }
}
