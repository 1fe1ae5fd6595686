// Stand-in for the Google Play Games plugin, not its code: a sign-in and achievements service kept
// in memory. It keeps what a signed-in player reports, steps and progress by achievement id and the
// best score by leaderboard id, refuses reports from a player who is not signed in, and prints one
// line for each call.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        private static PlayGamesPlatform _instance;

        private readonly Dictionary<string, int> _steps = new Dictionary<string, int>();
        private readonly Dictionary<string, double> _progress = new Dictionary<string, double>();
        private readonly Dictionary<string, long> _scores = new Dictionary<string, long>();
        private string _user;

        public static PlayGamesPlatform Instance => _instance ??= new PlayGamesPlatform();

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            _instance = new PlayGamesPlatform();
            Log("initialized");
        }

        /// <summary>
        /// Makes the instance the active social platform.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            Log("activated");
            return Instance;
        }

        public ILocalUser localUser => this;

        public bool authenticated => _user != null;

        public string userName => _user ?? "";

        /// <summary>
        /// Signs in the local player under the name of the machine's user.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            _user = Environment.UserName;
            Log($"signed in as {_user}");
            callback(true);
        }

        public void SignOut()
        {
            _user = null;
            Log("signed out");
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            if (Refused($"IncrementAchievement {achievementID}", callback))
                return;

            _steps[achievementID] = _steps.GetValueOrDefault(achievementID) + steps;
            Log($"IncrementAchievement {achievementID} +{steps}: {_steps[achievementID]} steps");
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (Refused($"ReportProgress {achievementID}", callback))
                return;

            _progress[achievementID] = Math.Max(progress, _progress.GetValueOrDefault(achievementID));
            Log($"ReportProgress {achievementID} {progress}: {_progress[achievementID]}%");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (Refused($"ReportScore {score} to {board}", callback))
                return;

            _scores[board] = Math.Max(score, _scores.GetValueOrDefault(board, long.MinValue));
            Log($"ReportScore {score} to {board}: best {_scores[board]}");
            callback(true);
        }

        public void ShowAchievementsUI() =>
            Log("achievements: " + string.Join(", ", _steps.Select(s => $"{s.Key} {s.Value} steps").Concat(_progress.Select(p => $"{p.Key} {p.Value}%"))));

        public void ShowLeaderboardUI() => Log("leaderboard: " + string.Join(", ", _scores.Select(s => $"{s.Key} {s.Value}")));

        private bool Refused(string call, Action<bool> callback)
        {
            if (_user != null)
                return false;

            Log($"{call} refused: not signed in");
            callback(false);
            return true;
        }

        private static void Log(string line) => Console.WriteLine($"PlayGames: {line}");
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}
