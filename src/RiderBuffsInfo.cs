using UnityEngine;
using System;

/// <summary>
/// A BuffInfo whose hooks raise onRiderBuffActivated or onRiderBuffDeactivated with this instance,
/// letting subscribers react.
/// </summary>
public class RiderBuffsInfo : BuffInfo {

    public static event Action<RiderBuffsInfo> onRiderBuffActivated;
    public static event Action<RiderBuffsInfo> onRiderBuffDeactivated;

    public override void OnActivate()
    {
        
        if (onRiderBuffActivated != null)
            onRiderBuffActivated(this); 
    }

    public override void OnDeactivate()
    {
        if (onRiderBuffDeactivated != null)
            onRiderBuffDeactivated(this);
    }
}
