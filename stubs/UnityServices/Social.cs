// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (the Unity engine is not
// available here): the active platform signs in the local user named in Local's settings and keeps
// every reported achievement progress and score so that a run can show them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform _active;

        public static ISocialPlatform Active
        {
            get { return _active ?? (_active = new Local()); }
            set { _active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            Active.LoadAchievements(callback);
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void LoadAchievements(Action<IAchievement[]> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        string id { get; }
        string userName { get; }
    }

    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
        bool completed { get; }
    }

    // The local platform: its settings name the user that sign-in answers for.
    public class Local : ISocialPlatform
    {
        public static string UserId = "local-player";
        public static string UserName = "Local Player";
        public static bool SignInSucceeds = true;
        public static readonly Dictionary<string, double> ReportedProgress = new Dictionary<string, double>();
        public static readonly List<KeyValuePair<string, long>> ReportedScores = new List<KeyValuePair<string, long>>();

        readonly LocalUser _user = new LocalUser();

        public ILocalUser localUser
        {
            get { return _user; }
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (_user.authenticated)
            {
                ReportedProgress[achievementID] = progress;
                Debug.Log("Achievement " + achievementID + ": " + progress + "%");
            }
            Answer(callback, _user.authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (_user.authenticated)
            {
                ReportedScores.Add(new KeyValuePair<string, long>(board, score));
                Debug.Log("Score " + score + " on " + board);
            }
            Answer(callback, _user.authenticated);
        }

        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            var achievements = ReportedProgress.Select(p => (IAchievement)new Achievement(p.Key, p.Value)).ToArray();
            if (callback != null)
            {
                callback(achievements);
            }
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Achievements UI: " + ReportedProgress.Count + " achievements");
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboard UI: " + ReportedScores.Count + " scores");
        }

        static void Answer(Action<bool> callback, bool success)
        {
            if (callback != null)
            {
                callback(success);
            }
        }

        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }
            public string id { get { return authenticated ? UserId : "0"; } }
            public string userName { get { return authenticated ? UserName : string.Empty; } }

            public void Authenticate(Action<bool> callback)
            {
                // Whether sign-in works depends only on the static SignInSucceeds setting, so a
                // run can take the failing path. Unity's own local platform always signs the user
                // in.
                authenticated = SignInSucceeds;
                Answer(callback, authenticated);
            }
        }

        class Achievement : IAchievement
        {
            public Achievement(string id, double percent)
            {
                this.id = id;
                percentCompleted = percent;
            }

            public string id { get; private set; }
            public double percentCompleted { get; private set; }
            public bool completed { get { return percentCompleted >= 100.0; } }
        }
    }
}
