using System;

// A social platform in the DB; the finish screen lists these as share buttons with their icons.
[Serializable]
public class SocialInfo : DBItem
{
}
