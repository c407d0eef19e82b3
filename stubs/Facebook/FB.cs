// Stand-in for the Facebook SDK (Facebook.Unity.FB): the local user signs in; graph calls are answered locally; shares and invites are recorded.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// Login ignores the permissions and always succeeds a frame later, whereas the Facebook SDK
    /// shows a dialog the user can cancel; shares, invites and requests open no dialog.
    /// </summary>
    public static class FB
    {
        public static bool IsLoggedIn { get; private set; }
        public static readonly List<(string link, string title, string description)> Shares = new List<(string link, string title, string description)>();
        public static readonly List<string> AppInvites = new List<string>();
        public static readonly List<string> AppRequests = new List<string>();

        public static void Init(Action onInitComplete)
        {
            Engine.Later(onInitComplete);
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<bool> callback)
        {
            Engine.Later(() =>
            {
                IsLoggedIn = true;
                callback(true);
            });
        }

        // "/me/picture..." answers with the user's picture (a blank texture), any other query with the user's name.
        public static void API(string query, Action<GraphResult> callback)
        {
            GraphResult result = new GraphResult();
            if (query.StartsWith("/me/picture"))
            {
                result.Texture = new Texture2D(50, 50);
            }
            else
            {
                result.ResultDictionary = new Dictionary<string, object> { { "name", Environment.UserName } };
            }
            Engine.Later(() => callback(result));
        }

        public static void ShareLink(string link, string title, string description)
        {
            Shares.Add((link, title, description));
        }

        public static void AppInvite(string appLink)
        {
            AppInvites.Add(appLink);
        }

        public static void AppRequest(string message)
        {
            AppRequests.Add(message);
        }

        internal static void ResetStandIn()
        {
            IsLoggedIn = false;
            Shares.Clear();
            AppInvites.Clear();
            AppRequests.Clear();
        }
    }
}
