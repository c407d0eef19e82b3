/*
 * A list row for one social platform. UpdateItem looks up the shareable platform for the
 * SocialInfo and shows its icon, and G_Share asks that platform to share.
 */
using UnityEngine;

public class GUIFinishSharingListItem : GUIListItem
{
    [SerializeField]
    UITexture Icon;

    SocialInfo item;

    SocialSharebleBase social;

    public override void UpdateItem(object obj)
    {
        item = (SocialInfo)obj;
        social = SocialBase.GetSocialPlatform(item) as SocialSharebleBase;
        Icon.mainTexture = item.LoadIcon();
        Icon.Update();
    }

    public void G_Share()
    {
        social.Share();
    }
}
