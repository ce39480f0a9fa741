// Stand-in for the Tenjin analytics service: keeps the events in order and logs them.
using System.Collections.Generic;
using UnityEngine;

namespace QUARENEX.Services
{
    public static class TenjinService
    {
        public static List<KeyValuePair<string, string>> Events { get; } = new List<KeyValuePair<string, string>>();

        public static void TrackEvent(string eventName) => TrackEvent(eventName, null);

        public static void TrackEvent(string eventName, string value)
        {
            Events.Add(new KeyValuePair<string, string>(eventName, value));
            Debug.Log(("Tenjin: " + eventName + " " + value).TrimEnd());
        }
    }
}
