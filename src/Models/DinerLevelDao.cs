/*
 * Loads all DinerLevel rows and maps each to a QUARENEX.Business.DinerLevel with the same Level
 * and NormalGachaEnergy.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class DinerLevelDao
    {
        private static QUARENEX.Business.DinerLevel Map (QUARENEX.Models.DB.DinerLevel record)
        {
            return new QUARENEX.Business.DinerLevel(){
                Level = record.Level,
                NormalGachaEnergy = record.NormalGachaEnergy,
                };
        }

        public static IEnumerable<QUARENEX.Business.DinerLevel> GetAll()
        {
            // No filter or ordering is applied, so callers get every level in query order; with no
            // rows the sequence is empty.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.DinerLevel>().ToList().Select(Map);
        }
    }
}
