/*
 * Reads every event tag pool row and hands back business objects carrying the pool id, tag id and
 * unlock diner level; the class offers no insert or update.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class EventTagPoolDao
    {
        private static QUARENEX.Business.EventTagPool Map (QUARENEX.Models.DB.EventTagPool record)
        {
            return new QUARENEX.Business.EventTagPool(){
                EventTagPoolId = record.EventTagPoolId,
                TagId = record.TagId,
                UnlockDinerLevel = record.UnlockDinerLevel,
                };
        }

        public static IEnumerable<QUARENEX.Business.EventTagPool> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.EventTagPool>().ToList().Select(Map);
        }
    }
}
