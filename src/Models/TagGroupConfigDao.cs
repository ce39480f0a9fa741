/*
 * Reads all TagGroupConfig rows and maps each to a business TagGroupConfig tying a TagGroup to
 * three tag ids.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class TagGroupConfigDao
    {
        /// <summary>
        /// TagGroup is the only key copied here, and the three TagId fields keep their slot
        /// positions 1, 2 and 3.
        /// </summary>
        private static QUARENEX.Business.TagGroupConfig Map (QUARENEX.Models.DB.TagGroupConfig record)
        {
            return new QUARENEX.Business.TagGroupConfig(){
                                                   TagGroup = record.TagGroup,
                                                   TagId1 = record.TagId1,
                                                   TagId2 = record.TagId2,
                                                   TagId3 = record.TagId3,
                                                   };
        }

        public static IEnumerable<QUARENEX.Business.TagGroupConfig> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.TagGroupConfig>()
                .ToList()
                .Select(Map);
        }
    }
}
