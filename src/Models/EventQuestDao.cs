/*
 * Reads all event quest rows through the shared connection and converts each into a business
 * object holding its id, festival type and unlock diner level; nothing here writes back.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class EventQuestDao
    {
        /// <summary>
        /// Only the three listed properties are copied onto the new object.
        /// </summary>
        private static QUARENEX.Business.EventQuest Map (QUARENEX.Models.DB.EventQuest record)
        {
            return new QUARENEX.Business.EventQuest(){
                EventQuestId = record.EventQuestId,
                FestivalType = record.FestivalType,
                UnlockDinerLevel = record.UnlockDinerLevel,
                };
        }

        public static IEnumerable<QUARENEX.Business.EventQuest> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.EventQuest>().ToList().Select(Map);
        }
    }
}
