/*
 * Reads all NPC rows through the shared static connection and returns each as a business object
 * with its id and unlock diner level.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class NpcDao
    {
        private static QUARENEX.Business.Npc Map (QUARENEX.Models.DB.Npc record)
        {
            return new QUARENEX.Business.Npc(){
                NpcId = record.NpcId,
                UnlockDinerLevel = record.UnlockDinerLevel,
                };
        }

        public static IEnumerable<QUARENEX.Business.Npc> GetAll()
        {
            // Map runs again on every enumeration of the result.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.Npc>().ToList().Select(Map);
        }
    }
}
