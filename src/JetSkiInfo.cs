/*
 * A purchasable jet ski item that also links to its stat asset, which JetSkiDynamics reads in
 * Awake.
 */
using UnityEngine;

public class JetSkiInfo : PurchasebleItemInfo
{
    public JetSkiDescriptionInfo jetstats;
}
