/*
 * Reads and writes starter pack rows, mapping between the database record and the business
 * UserStarterPack. It copies the id, config id, action type, action remaining time and purchased
 * flag. Unlike the plain mapping in Save, Create writes the inserted record's id back into the
 * item.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UserStarterPackDao
    {
        private static QUARENEX.Business.UserStarterPack Map (QUARENEX.Models.DB.UserStarterPack record)
        {
            return new QUARENEX.Business.UserStarterPack(){
                UserStarterPackId = record.UserStarterPackId,
                StarterPackConfigId = record.StarterPackConfigId,
                ActionType = record.ActionType,
                ActionRemainTime = record.ActionRemainTime,
                Purchased = record.Purchased,
                };
        }

        private static QUARENEX.Models.DB.UserStarterPack MapToRecord (QUARENEX.Business.UserStarterPack item)
        {
            return new QUARENEX.Models.DB.UserStarterPack(){
                UserStarterPackId = item.UserStarterPackId,
                StarterPackConfigId = item.StarterPackConfigId,
                ActionType = item.ActionType,
                ActionRemainTime = item.ActionRemainTime,
                Purchased = item.Purchased,
                };
        }

        public static IEnumerable<QUARENEX.Business.UserStarterPack> GetAll()
        {
            // Mapping is lazy, so each enumeration of the result yields new business objects.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UserStarterPack>().ToList().Select(Map);
        }

        public static void Create(QUARENEX.Business.UserStarterPack item)
        {
            var record = MapToRecord(item);
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(record);
            // the auto-increment id is known only after the insert
            item.UserStarterPackId = record.UserStarterPackId;
        }

        public static void Save(QUARENEX.Business.UserStarterPack item)
        {
            // Save builds its record from the item, UserStarterPackId included, so an item saved
            // after Create carries the id copied back there rather than whatever it held before
            // the insert.
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Update(MapToRecord(item));
        }
    }
}
