// Stand-in for the Tapjoy SDK (TapjoyUnity.TJPlacement): content is ready a frame after it is requested; shows are recorded.
using System.Collections.Generic;
using UnityEngine;

namespace TapjoyUnity
{
    public class TJPlacement
    {
        // Host/test API: names of the placements whose content was shown.
        public static readonly List<string> Shown = new List<string>();

        readonly string name;
        bool ready;

        TJPlacement(string placementName)
        {
            name = placementName;
        }

        public static TJPlacement CreatePlacement(string placementName)
        {
            return new TJPlacement(placementName);
        }

        public void RequestContent()
        {
            Engine.Later(() => ready = Tapjoy.IsConnected);
        }

        public bool IsContentReady()
        {
            return ready;
        }

        // Shown content is used up; another RequestContent loads the next.
        public void ShowContent()
        {
            if (ready)
            {
                ready = false;
                Shown.Add(name);
            }
        }

        internal static void ResetStandIn()
        {
            Shown.Clear();
        }
    }
}
