// Stand-in for the Google Play Games sign-in and leaderboard service: the editor's client always fails,
// the device's client signs in a local player and keeps the best score of each leaderboard in memory.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled { get { return OurUtils.Logger.DebugLogEnabled; } set { OurUtils.Logger.DebugLogEnabled = value; } }
        public static PlayGamesPlatform Instance { get; private set; }

        readonly IPlayGamesClient client;

        PlayGamesPlatform(IPlayGamesClient client) { this.client = client; }

        public static PlayGamesPlatform Activate()
        {
            Instance = new PlayGamesPlatform(PlayGamesClientFactory.GetPlatformPlayGamesClient(new PlayGamesClientConfiguration()));
            UnityEngine.Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return this; } }
        public void Authenticate(Action<bool> callback) { client.Authenticate(callback); }
        public void ReportScore(long score, string board, Action<bool> callback) { client.SubmitScore(board, score, callback); }
        public void ShowLeaderboardUI(string leaderboardId) { client.ShowLeaderboardUI(leaderboardId); }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration { }

    public interface IPlayGamesClient
    {
        void Authenticate(Action<bool> callback);
        void SubmitScore(string leaderboardId, long score, Action<bool> callback);
        void ShowLeaderboardUI(string leaderboardId);
    }

    /// <summary>The editor's client: Play services cannot be reached, so every call fails.</summary>
    public class DummyClient : IPlayGamesClient
    {
        public void Authenticate(Action<bool> callback) { callback(false); }
        public void SubmitScore(string leaderboardId, long score, Action<bool> callback) { callback(false); }
        public void ShowLeaderboardUI(string leaderboardId) { OurUtils.Logger.d("no leaderboard in the editor"); }
    }
}

namespace GooglePlayGames.Android
{
    /// <summary>The device's side that the native client runs over.</summary>
    public class AndroidClient { }
}

namespace GooglePlayGames.Native
{
    /// <summary>A device's client: sign-in succeeds as a local player; the best score of each board is kept.</summary>
    public class NativeClient : IPlayGamesClient
    {
        readonly Dictionary<string, long> best = new Dictionary<string, long>();
        bool signedIn;

        public NativeClient(PlayGamesClientConfiguration config, Android.AndroidClient android) { }

        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            callback(true);
        }

        public void SubmitScore(string leaderboardId, long score, Action<bool> callback)
        {
            if (signedIn && (!best.ContainsKey(leaderboardId) || best[leaderboardId] < score)) best[leaderboardId] = score;
            callback(signedIn);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            long score;
            best.TryGetValue(leaderboardId, out score);
            Console.WriteLine("leaderboard " + leaderboardId + ": " + score);
        }
    }
}

namespace GooglePlayGames.OurUtils
{
    public static class Logger
    {
        public static bool DebugLogEnabled;

        public static void d(string msg) { if (DebugLogEnabled) Console.WriteLine("[Play Games] " + msg); }
    }
}
