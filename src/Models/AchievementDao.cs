/*
 * Loads every row of the Achievement table and turns each into a QUARENEX.Business.Achievement,
 * copying AchievementId, AchievementType and Level.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class AchievementDao
    {
        private static QUARENEX.Business.Achievement Map (QUARENEX.Models.DB.Achievement record)
        {
            return new QUARENEX.Business.Achievement(){
                AchievementId = record.AchievementId,
                AchievementType = record.AchievementType,
                Level = record.Level,
                };
        }

        public static IEnumerable<QUARENEX.Business.Achievement> GetAll()
        {
            // ToList runs the query once, here, but Select is lazy, so each enumeration of the
            // result builds new business objects from those rows.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.Achievement>().ToList().Select(Map);
        }
    }
}
