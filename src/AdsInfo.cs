/*
 * Asset holding an ad app identifier and a debug switch.
 */
using UnityEngine;

public class AdsInfo : ScriptableObject
{
    public string AppAdsId;
    public bool IsDebug;
}
