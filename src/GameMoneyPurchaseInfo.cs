/*
 * A BuffInfo whose hooks log a message and raise onGameMoneyActivated or onGameMoneyDeactivated
 * with this instance, so other code can react.
 */
using UnityEngine;
using System;

public class GameMoneyPurchaseInfo : BuffInfo {

    public static event Action<GameMoneyPurchaseInfo> onGameMoneyActivated;
    public static event Action<GameMoneyPurchaseInfo> onGameMoneyDeactivated;

    public override void OnActivate()
    {
        Debug.Log("Buff for Jet " + name + " activated");
        if (onGameMoneyActivated != null)
            onGameMoneyActivated(this); 
    }

    public override void OnDeactivate()
    {
        Debug.Log("Buff for Jet " + name + " deactivaed");
        if (onGameMoneyDeactivated != null)
            onGameMoneyDeactivated(this);
    }
}
