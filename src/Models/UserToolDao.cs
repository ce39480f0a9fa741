/*
 * Reads and writes the player's tool rows, mapping ToolId, IsUnlocked and IsNew between the
 * database record and QUARENEX.Business.UserTool. Both mappings build new objects, so changes to a
 * loaded UserTool reach storage only through Save.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UserToolDao
    {
        private static QUARENEX.Business.UserTool Map (QUARENEX.Models.DB.UserTool record)
        {
            return new QUARENEX.Business.UserTool(){
                ToolId = record.ToolId,
                IsUnlocked = record.IsUnlocked,
                IsNew = record.IsNew,
                };
        }

        private static QUARENEX.Models.DB.UserTool MapToRecord (QUARENEX.Business.UserTool item)
        {
            return new QUARENEX.Models.DB.UserTool(){
                ToolId = item.ToolId,
                IsUnlocked = item.IsUnlocked,
                IsNew = item.IsNew,
                };
        }

        public static IEnumerable<QUARENEX.Business.UserTool> GetAll()
        {
            // The table is read fully into a list before mapping, and the mapping itself runs
            // again each time the returned sequence is enumerated.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UserTool>().ToList().Select(Map);
        }

        public static void Create(QUARENEX.Business.UserTool item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(MapToRecord(item));
        }

        public static void Save(QUARENEX.Business.UserTool item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Update(MapToRecord(item));
        }
    }
}
