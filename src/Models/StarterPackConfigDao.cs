/*
 * Loads the StarterPackConfig table and maps each row to a business StarterPackConfig holding its
 * StoreProductId, the two next-config ids and AutoPopup.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class StarterPackConfigDao
    {
        /// <summary>
        /// YesNextStarterPackConfigId and NoNextStarterPackConfigId are copied as plain ids; Map
        /// does not resolve them to other rows, so following the chain of configs is left to the
        /// consumer of GetAll.
        /// </summary>
        private static QUARENEX.Business.StarterPackConfig Map (QUARENEX.Models.DB.StarterPackConfig record)
        {
            return new QUARENEX.Business.StarterPackConfig(){
                                                   StarterPackConfigId = record.StarterPackConfigId,
                                                   StoreProductId = record.StoreProductId,
                                                   YesNextStarterPackConfigId = record.YesNextStarterPackConfigId,
                                                   NoNextStarterPackConfigId = record.NoNextStarterPackConfigId,
                                                   AutoPopup = record.AutoPopup,
                                                   };
        }

        /// <summary>
        /// Whole-table read per call.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.StarterPackConfig> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.StarterPackConfig>()
                .ToList()
                .Select(Map);
        }
    }
}
