/*
 * Loads the ServerEvent table and maps each row to a business ServerEvent pairing an EventId with
 * a FestivalType.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class ServerEventDao
    {
        private static QUARENEX.Business.ServerEvent Map (QUARENEX.Models.DB.ServerEvent record)
        {
            return new QUARENEX.Business.ServerEvent(){
                                                   EventId = record.EventId,
                                                   FestivalType = record.FestivalType,
                                                   };
        }

        /// <summary>
        /// The query runs once per call; the returned sequence maps lazily, creating new objects on
        /// each pass.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.ServerEvent> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.ServerEvent>()
                .ToList()
                .Select(Map);
        }
    }
}
