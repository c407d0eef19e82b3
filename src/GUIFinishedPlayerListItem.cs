using UnityEngine;
using System;

public class GUIFinishedPlayerListItem : GUIListItem {

    [SerializeField]
    UITexture avatar;

    [SerializeField]
    UILabel playerName;
    
    [SerializeField]    
    UILabel time;

    [SerializeField]
    GamePlayer gamePlayer;

    public override void UpdateItem(object obj)
    {
        gamePlayer = (GamePlayer)obj;

        TimeSpan _timeRemain = TimeSpan.FromMilliseconds(gamePlayer.finishTime);
        // finishTime is shown as it is, with an "s." suffix.
        time.text = gamePlayer.finishTime + "s."; 

        Texture2D _avatarTexture = null;
        // Bots use their rider icon and localized title. The human player uses the Facebook name
        // and avatar when that component exists and is signed in, otherwise the profile name with no avatar.
        if (gamePlayer.isBotPlayer)
        {
            _avatarTexture = gamePlayer.riderInfo.LoadIcon() as Texture2D;
            
            playerName.text = Localization.Localize(gamePlayer.riderInfo.Title);
        }
        else
        {
            FaceBookSocial facebook = FindObjectOfType<FaceBookSocial>();
            if (facebook != null && facebook.IsLoggedIn)
            {
                _avatarTexture = facebook.avatar;
                playerName.text = facebook.userName;

            }
            else {
                playerName.text = UserProfile.instance.playerName;
                
            }
        }

        // Keeps the previous texture when no avatar was found.
        if (_avatarTexture!= null)
        {
            avatar.mainTexture = _avatarTexture;
            avatar.MarkAsChanged();
            avatar.Update(); 
        }

    }
}
