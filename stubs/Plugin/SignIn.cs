// Stand-in for the sign-in plugin (PlayGamesPlatform) and the engine's game service API (Social):
// sign-in succeeds with a local player; the achievements and leaderboard screens and score
// reports print one line to Host.Out.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }
        string userName { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ShowAchievementsUI();
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        /// <summary>
        /// Starts as the play games platform, whereas Unity's default platform stays in place until
        /// PlayGamesPlatform.Activate is called.
        /// </summary>
        public static ISocialPlatform Active = GooglePlayGames.PlayGamesPlatform.Instance;
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
    }
}

namespace GooglePlayGames
{
    using UnityEngine;
    using UnityEngine.SocialPlatforms;

    public class PlayGamesLocalUser : ILocalUser
    {
        public string id { get; private set; }
        public string userName { get; private set; }
        public bool authenticated { get; private set; }
        // The device's player: signs in at once.
        public void Authenticate(Action<bool> callback)
        {
            if (!authenticated)
            {
                authenticated = true;
                id = "g" + SystemInfo.deviceUniqueIdentifier;
                userName = "Player";
                Host.Out.WriteLine("game service: signed in " + userName);
            }
            callback(true);
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();
        PlayGamesLocalUser user = new PlayGamesLocalUser();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }
        public ILocalUser localUser { get { return user; } }
        public void ShowAchievementsUI() { Host.Out.WriteLine("game service: achievements"); }
        public void ShowLeaderboardUI(string board) { Host.Out.WriteLine("game service: leaderboard " + board); }
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Host.Out.WriteLine("game service: score " + score + " to " + board);
            // The score is only printed, and the callback tells whether the user has signed in,
            // not any answer from a service.
            callback(user.authenticated);
        }
    }
}
