// Stand-in for Unity Ads (Advertisement): shows are recorded; the result is reported on the next frame.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    /// <summary>
    /// IsReady ignores the placement id, so all placements share one readiness flag, unlike Unity
    /// Ads.
    /// </summary>
    public static class Advertisement
    {
        public static bool Ready = true;
        public static ShowResult Result = ShowResult.Finished;
        public static readonly List<string> Shown = new List<string>();

        public static bool IsReady(string placementId = null)
        {
            return Ready;
        }

        public static void Show(string placementId = null, ShowOptions options = null)
        {
            ShowResult result = Ready ? Result : ShowResult.Failed;
            if (Ready)
            {
                Shown.Add(placementId);
            }
            if (options != null && options.resultCallback != null)
            {
                Engine.Later(() => options.resultCallback(result));
            }
        }

        internal static void ResetStandIn()
        {
            Ready = true;
            Result = ShowResult.Finished;
            Shown.Clear();
        }
    }
}
