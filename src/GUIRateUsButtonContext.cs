/*
 * On show, opens the rate-us frame when there are no lock items or at least one of them reports
 * IsCompleted.
 */
using System.Linq;
using UnityEngine;

public class GUIRateUsButtonContext : GUIContextFrame
{

    public ILockable[] lockItems;
    public NGUIFrameInfo rateUsFrameInfo;
    
    public override void OnShow(object arg = null)
    {
        // Any on an empty array is false, which is why the separate Length check is needed.
        var displayButtonCondition = lockItems.Any(t => t.IsCompleted()) || lockItems.Length == 0;
        if (displayButtonCondition)
        {
            NGUIFrame.Show(rateUsFrameInfo);
        }
    }
}
