// Stand-in for the Google Play Games plugin, which is not available here: only what the game's
// scripts call. Its local user signs in when asked; scores are kept in memory, and the leaderboard
// and achievements screens are a printed line.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled;

        private static PlayGamesPlatform instance;

        private readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) { instance = new PlayGamesPlatform(); }

        /// <summary>
        /// Makes the platform Social.Active.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = instance;
            return instance;
        }

        public ILocalUser localUser { get; } = new LocalUser();

        /// <summary>
        /// Keeps the best score per leaderboard.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!scores.ContainsKey(board) || score > scores[board])
                scores[board] = score;
            callback(true);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Console.WriteLine("PlayGames leaderboard " + leaderboardId + ": " + (scores.ContainsKey(leaderboardId) ? scores[leaderboardId].ToString() : "no score"));
        }

        public void ShowAchievementsUI() { Console.WriteLine("PlayGames achievements"); }

        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Console.WriteLine("PlayGames signed in");
                callback(true);
            }
        }
    }
}
