// A social platform that can share the game.
public abstract class SocialSharebleBase : SocialBase
{
    public abstract void Share();
}
