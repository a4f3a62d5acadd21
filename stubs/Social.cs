// Stand-in for the sign-in and leaderboard service (Social, with the Play Games platform behind
// it): sign-in always succeeds and prints a line; reported scores and achievements are kept and
// printed; showing the leaderboard or the achievements prints what would be shown.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            Console.WriteLine("(score " + score + " reported to " + board + ")");
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            Console.WriteLine("(achievement " + achievementID + " reported at " + progress + "%)");
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("(leaderboard shown: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)) + ")");
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("(achievements shown: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value + "%")) + ")");
        }

        class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                Console.WriteLine("(signed in)");
                callback(true);
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;

        public static void Activate()
        {
        }
    }
}
