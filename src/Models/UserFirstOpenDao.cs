/*
 * Records, per stats type, whether something has been opened: GetAll maps every row to a business
 * object, Create inserts a new pairing and Save updates one, each through a row freshly built by
 * MapToRecord.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UserFirstOpenDao
    {
        private static QUARENEX.Business.UserFirstOpen Map (QUARENEX.Models.DB.UserFirstOpen record)
        {
            return new QUARENEX.Business.UserFirstOpen(){
                StatsType = record.StatsType,
                Opened = record.Opened,
                };
        }

        /// <summary>
        /// StatsType and Opened are the only fields, copied unchanged in both directions.
        /// </summary>
        private static QUARENEX.Models.DB.UserFirstOpen MapToRecord (QUARENEX.Business.UserFirstOpen item)
        {
            return new QUARENEX.Models.DB.UserFirstOpen(){
                StatsType = item.StatsType,
                Opened = item.Opened,
                };
        }

        public static IEnumerable<QUARENEX.Business.UserFirstOpen> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UserFirstOpen>().ToList().Select(Map);
        }

        /// <summary>
        /// Nothing here stops a second Create for a stats type that already has a row.
        /// </summary>
        public static void Create(QUARENEX.Business.UserFirstOpen item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(MapToRecord(item));
        }

        public static void Save(QUARENEX.Business.UserFirstOpen item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Update(MapToRecord(item));
        }
    }
}
