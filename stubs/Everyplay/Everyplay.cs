// Stand-in for the Everyplay SDK: opening its screens is recorded.
using System.Collections.Generic;

public static class Everyplay
{
    public static readonly List<string> Calls = new List<string>();

    public static void Show()
    {
        Calls.Add("Show");
    }

    public static void ShowSharing()
    {
        Calls.Add("ShowSharing");
    }

    internal static void ResetStandIn()
    {
        Calls.Clear();
    }
}
