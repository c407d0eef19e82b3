/*
 * Base class of the social platform components. A successful login is announced through one static
 * event that every platform shares. A platform is looked up among the loaded components by its
 * SocialInfo.
 */
using System;
using UnityEngine;

// A social platform component; info names the SocialInfo it serves.
public abstract class SocialBase : MonoBehaviour
{
    public static event Action<SocialBase> onLoginSucces;

    [SerializeField]
    SocialInfo info;

    protected void RaiseLoginSucces()
    {
        if (onLoginSucces != null)
            onLoginSucces(this);
    }

    public static SocialBase GetSocialPlatform(SocialInfo info)
    {
        foreach (SocialBase platform in FindObjectsOfType<SocialBase>())
        {
            if (platform.info == info)
                return platform;
        }
        return null;
    }
}
