/*
 * A BuffInfo whose hooks log a message and raise onJetBuffActivated or onJetBuffDeactivated with
 * this instance for subscribers.
 */
using UnityEngine;
using System;

public class JetBuffsInfo : BuffInfo {

    public static event Action<JetBuffsInfo> onJetBuffActivated;
    public static event Action<JetBuffsInfo> onJetBuffDeactivated;

    public override void OnActivate()
    {
        Debug.Log("Buff for Jet " + name + " activated");
        if (onJetBuffActivated != null)
            onJetBuffActivated(this); 
    }

    public override void OnDeactivate()
    {
        Debug.Log("Buff for Jet " + name + " deactivaed");
        if (onJetBuffDeactivated != null)
            onJetBuffDeactivated(this);
    }
}
