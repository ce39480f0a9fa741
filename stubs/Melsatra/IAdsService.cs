// Stand-in for Melsatra's ads service contract.
using System;

namespace Melsatra.AdsService
{
    public interface IAdsService
    {
        bool HasAds(string zoneKey);
        void PlayAd(string zoneKey, Action<bool> onFinished);
    }
}
