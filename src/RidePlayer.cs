/*
 * A GamePlayer subtype whose SetPlayerData takes a PlayerData and does nothing with it.
 */
using UnityEngine;

public class RidePlayer : GamePlayer
{    
    public void SetPlayerData(PlayerData data)
    {
    }
}
