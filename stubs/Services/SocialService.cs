// Stand-in for the Google Play social service: it never initialises.
using System;

namespace QUARENEX.Services
{
    public class SocialService
    {
        public bool Inited { get; private set; }

        public void Init(Action<bool> callback) => callback(Inited);
    }
}
