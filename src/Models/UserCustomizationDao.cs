/*
 * Loads, inserts and updates the user's customization rows, which record per customization id
 * whether it is unlocked and still marked new; both mappers copy those three fields.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UserCustomizationDao
    {
        private static QUARENEX.Business.UserCustomization Map (QUARENEX.Models.DB.UserCustomization record)
        {
            return new QUARENEX.Business.UserCustomization(){
                CustomizationId = record.CustomizationId,
                IsUnlocked = record.IsUnlocked,
                IsNew = record.IsNew,
                };
        }

        private static QUARENEX.Models.DB.UserCustomization MapToRecord (QUARENEX.Business.UserCustomization item)
        {
            return new QUARENEX.Models.DB.UserCustomization(){
                CustomizationId = item.CustomizationId,
                IsUnlocked = item.IsUnlocked,
                IsNew = item.IsNew,
                };
        }

        /// <summary>
        /// The returned sequence is built over a list read at call time, so it does not see rows
        /// created afterwards.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.UserCustomization> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UserCustomization>().ToList().Select(Map);
        }

        public static void Create(QUARENEX.Business.UserCustomization item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(MapToRecord(item));
        }

        /// <summary>
        /// Map returns new objects, so a change such as clearing IsNew on an object from GetAll
        /// stays in memory until that object is passed here.
        /// </summary>
        public static void Save(QUARENEX.Business.UserCustomization item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Update(MapToRecord(item));
        }
    }
}
