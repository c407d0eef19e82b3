/*
 * Forwards a share request to the EveryPlaySocial singleton.
 */
using UnityEngine;


public class ShareEveryPlayButton : MonoBehaviour
{
    
   void G_Share()
    {
        EveryPlaySocial.Instance.Share();

    }
}
