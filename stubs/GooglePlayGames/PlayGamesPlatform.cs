// Stand-in for Google Play Games sign-in: the player is never signed in.
using System;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public PlayGamesLocalUser localUser { get; } = new PlayGamesLocalUser();

        public void Authenticate(Action<bool> callback, bool silent) => callback(false);
    }

    public class PlayGamesLocalUser
    {
        public bool authenticated => false;
    }
}
