// Stand-in for Google Play Games sign-in: the player is never signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public ILocalUser localUser { get; } = new LocalUser();

        public void Authenticate(Action<bool> callback, bool silent) => callback(false);

        class LocalUser : ILocalUser
        {
            public bool authenticated => false;
        }
    }
}
