// Stand-in for the game server: this machine's UTC clock, and the running event set by the host.
using System;

namespace QUARENEX.Services
{
    public static class ServerEventService
    {
        /// <summary>The running event's id; 0 = none.</summary>
        public static int RunningEventId { get; set; }

        public static long GetCurrentServerTime() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
