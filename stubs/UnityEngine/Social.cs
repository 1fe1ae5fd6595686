// Stand-in for the Unity engine, not Unity's code: the Social API. Its default platform has no
// service: it signs nobody in and answers false.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }

        string userName { get; }

        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportProgress(string achievementID, double progress, Action<bool> callback);

        void ReportScore(long score, string board, Action<bool> callback);

        void ShowAchievementsUI();

        void ShowLeaderboardUI();
    }

    public class Local : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser => this;

        public bool authenticated => false;

        public string userName => "";

        /// <summary>
        /// Calls back at once with false and stays signed out. Unity's own Local platform instead
        /// signs in a local user and calls back with true.
        /// </summary>
        public void Authenticate(Action<bool> callback) => callback(false);

        public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback(false);

        public void ReportScore(long score, string board, Action<bool> callback) => callback(false);

        public void ShowAchievementsUI()
        {
        }

        public void ShowLeaderboardUI()
        {
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        public static ISocialPlatform Active = new Local();

        public static ILocalUser localUser => Active.localUser;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);

        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);

        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();

        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}
