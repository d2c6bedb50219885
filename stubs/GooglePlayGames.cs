// Stand-in for Google Play Games services: only the members that the game's scripts call. A local
// player signs in; reports are kept (the best score per board) and printed, and the two UI calls
// print what is kept.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public sealed class PlayGamesPlatform : ISocialPlatform
    {
        internal static PlayGamesPlatform instance;
        readonly LocalPlayer player = new LocalPlayer();
        readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();

        /// <summary>Makes Play Games the platform that Social forwards to.</summary>
        public static void Activate() => Social.Active = Instance;

        public ILocalUser localUser => player;

        public IReadOnlyDictionary<string, double> Achievements => achievements;

        public IReadOnlyDictionary<string, long> Scores => scores;

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            Console.WriteLine("Play Games achievement " + achievementID + " " + progress + "%");
            callback?.Invoke(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!scores.TryGetValue(board, out long best) || score > best) scores[board] = score;
            Console.WriteLine("Play Games score " + score + " on " + board);
            callback?.Invoke(true);
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("Play Games achievements:");
            foreach (var a in achievements) Console.WriteLine("  " + a.Key + " " + a.Value + "%");
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("Play Games leaderboards:");
            foreach (var s in scores) Console.WriteLine("  " + s.Key + " " + s.Value);
        }

        sealed class LocalPlayer : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Console.WriteLine("Play Games signed in: local player");
                callback(true);
            }
        }
    }
}

// Namespaces that the scripts import and use nothing from; each holds only a hidden placeholder,
// since a namespace with no type does not reach another assembly.
namespace GooglePlayGames.BasicApi
{
    internal static class Placeholder { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    internal static class Placeholder { }
}

namespace Pixelplacement
{
    internal static class Placeholder { }
}
