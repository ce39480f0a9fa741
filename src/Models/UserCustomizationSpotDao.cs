/*
 * Reads, inserts and updates rows that pair a customization type with the customization id placed
 * in it, mapping both fields the same way in each direction.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UserCustomizationSpotDao
    {
        private static QUARENEX.Business.UserCustomizationSpot Map (QUARENEX.Models.DB.UserCustomizationSpot record)
        {
            return new QUARENEX.Business.UserCustomizationSpot(){
                CustomizationType = record.CustomizationType,
                CustomizationId = record.CustomizationId,
                };
        }

        /// <summary>
        /// Map and MapToRecord are mirror images; keeping them in step keeps a GetAll-then-Save
        /// round trip lossless.
        /// </summary>
        private static QUARENEX.Models.DB.UserCustomizationSpot MapToRecord (QUARENEX.Business.UserCustomizationSpot item)
        {
            return new QUARENEX.Models.DB.UserCustomizationSpot(){
                CustomizationType = item.CustomizationType,
                CustomizationId = item.CustomizationId,
                };
        }

        public static IEnumerable<QUARENEX.Business.UserCustomizationSpot> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UserCustomizationSpot>().ToList().Select(Map);
        }

        /// <summary>
        /// Create does not look for an existing row with the same customization type; what happens
        /// then is up to the connection's Insert and the table.
        /// </summary>
        public static void Create(QUARENEX.Business.UserCustomizationSpot item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(MapToRecord(item));
        }

        public static void Save(QUARENEX.Business.UserCustomizationSpot item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Update(MapToRecord(item));
        }
    }
}
