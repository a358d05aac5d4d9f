// Stand-in for the Unity engine's Social API, a sign-in and online leaderboard service: not rebuilt.
// It signs a local user in, keeps reported scores per board and achievement progress in memory, hands
// them back, and prints the boards when asked to show them. No network.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
    }

    public class LocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
        }

        static Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();
        static Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();

        public static LocalUser localUser { get; private set; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated)
            {
                if (!boards.ContainsKey(board))
                    boards[board] = new List<long>();
                boards[board].Add(score);
            }
            callback(localUser.authenticated);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (localUser.authenticated)
                achievements[achievementID] = new Achievement { id = achievementID, percentCompleted = progress };
            callback(localUser.authenticated);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            callback(achievements.Values.ToArray<IAchievement>());
        }

        public static void ShowLeaderboardUI()
        {
            foreach (KeyValuePair<string, List<long>> board in boards)
                Console.WriteLine("Leaderboard " + board.Key + ": " + string.Join(", ", board.Value.OrderByDescending(s => s)));
        }
    }
}
