/*
 * Holds private caches for first-open records keyed by string and for user stats, plus a lock
 * object.
 */
using System.Collections.Generic;
using QUARENEX.Business;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region UserFirstOpen
        private Dictionary<string, UserFirstOpen> _UserFirstOpenDict;
        #endregion

        #region UserStats
        private UserStats _UserStats;
        private readonly object _statsLock = new object();
        #endregion
    }
}
