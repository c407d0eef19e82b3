// Stand-in for Unity's Social API (UnityEngine.Social): sign-in succeeds on the next frame; scores and opened screens are kept.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser { get; private set; } = new LocalUser();
        public static readonly List<(string board, long score)> Scores = new List<(string board, long score)>();
        public static readonly List<string> Shown = new List<string>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = localUser.authenticated;
            if (ok)
            {
                Scores.Add((board, score));
            }
            Engine.Later(() => callback(ok));
        }

        public static void ShowLeaderboardUI()
        {
            Shown.Add("Leaderboard");
        }

        public static void ShowAchievementsUI()
        {
            Shown.Add("Achievements");
        }

        internal static void ResetStandIn()
        {
            localUser = new LocalUser();
            Scores.Clear();
            Shown.Clear();
        }

        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }
            /// <summary>
            /// Unity reports the name from the social platform; this stub uses the operating
            /// system's login name instead.
            /// </summary>
            public string userName { get { return authenticated ? Environment.UserName : string.Empty; } }

            public void Authenticate(Action<bool> callback)
            {
                Engine.Later(() =>
                {
                    authenticated = true;
                    callback(true);
                });
            }
        }
    }
}
