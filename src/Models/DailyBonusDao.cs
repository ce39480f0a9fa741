/*
 * Reads the whole DailyBonus table and copies each Day and RewardGroup into a
 * QUARENEX.Business.DailyBonus.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class DailyBonusDao
    {
        private static QUARENEX.Business.DailyBonus Map (QUARENEX.Models.DB.DailyBonus record)
        {
            return new QUARENEX.Business.DailyBonus(){
                Day = record.Day,
                RewardGroup = record.RewardGroup,
                };
        }

        public static IEnumerable<QUARENEX.Business.DailyBonus> GetAll()
        {
            // ToList fetches every row now; Select defers mapping until the caller enumerates, and
            // repeats it on each enumeration.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.DailyBonus>().ToList().Select(Map);
        }
    }
}
