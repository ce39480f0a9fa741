/*
 * Loads the RushGemConfig table and returns each row as a business RushGemConfig with its
 * RushGemId, RemainTime and SecondPerGem values.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class RushGemConfigDao
    {
        private static QUARENEX.Business.RushGemConfig Map (QUARENEX.Models.DB.RushGemConfig record)
        {
            return new QUARENEX.Business.RushGemConfig(){
                                                   RushGemId = record.RushGemId,
                                                   RemainTime = record.RemainTime,
                                                   SecondPerGem = record.SecondPerGem,
                                                   };
        }

        /// <summary>
        /// Whole-table read with no filter; the result reflects the table at the moment of this
        /// call, not changes made after it.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.RushGemConfig> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.RushGemConfig>()
                .ToList()
                .Select(Map);
        }
    }
}
