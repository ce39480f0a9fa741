/*
 * Loads every event pack config row from the shared static connection and returns each one as a
 * business object carrying its id, event id and store product id.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class EventPackConfigDao
    {
        private static QUARENEX.Business.EventPackConfig Map (QUARENEX.Models.DB.EventPackConfig record)
        {
            return new QUARENEX.Business.EventPackConfig(){
                EventPackConfigId = record.EventPackConfigId,
                EventId = record.EventId,
                StoreProductId = record.StoreProductId,
                };
        }

        public static IEnumerable<QUARENEX.Business.EventPackConfig> GetAll()
        {
            // ToList fixes the rows when this is called, while Map runs lazily on each enumeration
            // of the result.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.EventPackConfig>().ToList().Select(Map);
        }
    }
}
