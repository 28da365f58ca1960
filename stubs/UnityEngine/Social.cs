// Stand-in for the Unity engine's social API backed by Game Center (UnityEngine.SocialPlatforms):
// sign-in succeeds, reported achievements are recorded and printed, loading answers what was
// reported, and a reset clears them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
        void ReportProgress(Action<bool> callback);
    }

    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public static class GameCenterPlatform
    {
        /// <summary>
        /// Empty here. On a device, Unity uses this to turn Game Center's achievement completion
        /// banner on or off.
        /// </summary>
        public static void ShowDefaultAchievementCompletionBanner(bool value) { }
        public static void ResetAllAchievements(Action<bool> callback)
        {
            Social.reported.Clear();
            callback(true);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>What the service holds: achievement id to percent completed.</summary>
        internal static readonly Dictionary<string, double> reported = new Dictionary<string, double>();

        internal static void Reset() { reported.Clear(); }

        public static ILocalUser localUser { get { return new LocalUser(); } }
        public static IAchievement CreateAchievement() { return new Achievement(); }
        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            callback(reported.Select(kv => (IAchievement)new Achievement { id = kv.Key, percentCompleted = kv.Value, done = kv.Value >= 100 }).ToArray());
        }

        sealed class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback) { callback(true); }
        }

        sealed class Achievement : IAchievement
        {
            internal bool done;
            public string id { get; set; }
            public double percentCompleted { get; set; }
            public bool completed { get { return done; } }

            public void ReportProgress(Action<bool> callback)
            {
                reported[id] = percentCompleted;
                done = percentCompleted >= 100;
                Engine.Out.WriteLine("GameCenter achievement " + id + " " + percentCompleted + "%");
                callback(true);
            }
        }
    }
}
