// Stand-in for Google Play Games, a sign-in and leaderboard service, and for Unity's Social API that
// reaches it: the user is signed out until a test or the example's `signin` signs it in.
using System;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public void ShowLeaderboardUI(string leaderboardId) { Console.WriteLine("leaderboard " + leaderboardId + " shown"); }
    }
}

namespace UnityEngine
{
    public class LocalUser { public bool authenticated; }

    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
        public static object Active = new GooglePlayGames.PlayGamesPlatform();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("score " + score + " reported to " + board);
            callback(true);
        }
    }
}
