// Stand-in for the ads service: no ad is ever available.
using System;

namespace QUARENEX.Services
{
    public class AdsService : Melsatra.AdsService.IAdsService
    {
        public bool HasAds(string zoneKey) => false;

        public void PlayAd(string zoneKey, Action<bool> onFinished) => onFinished(false);
    }
}
