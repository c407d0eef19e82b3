// Everyplay: sharing opens its sharing screen.
public class EveryPlaySocial : SocialSharebleBase
{
    public static EveryPlaySocial Instance;

    void Awake()
    {
        Instance = this;
    }

    public override void Share()
    {
        Everyplay.ShowSharing();
    }
}
