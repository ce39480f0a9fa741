/*
 * Loads every trigger event scene row and maps it to a business object linking a trigger event id
 * to a scene type, map type and scene item.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class TriggerEventSceneDao
    {
        private static QUARENEX.Business.TriggerEventScene Map (QUARENEX.Models.DB.TriggerEventScene record)
        {
            return new QUARENEX.Business.TriggerEventScene(){
                TriggerEventSceneId = record.TriggerEventSceneId,
                TriggerEventId = record.TriggerEventId,
                SceneType = record.SceneType,
                MapType = record.MapType,
                SceneItem = record.SceneItem,
                };
        }

        public static IEnumerable<QUARENEX.Business.TriggerEventScene> GetAll()
        {
            // Rows for all trigger events come back together; grouping them by TriggerEventId is
            // left to callers.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.TriggerEventScene>().ToList().Select(Map);
        }
    }
}
