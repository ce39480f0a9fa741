/*
 * Moves per-user achievement rows between the table and business objects: GetAll reads and
 * converts every row, Create inserts a new row and Save updates one, each sending a fresh record
 * built by MapToRecord. Map and MapToRecord copy the same five fields in opposite directions, so a
 * read-then-save round trip keeps them all.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UserAchievementDao
    {
        private static QUARENEX.Business.UserAchievement Map (QUARENEX.Models.DB.UserAchievement record)
        {
            return new QUARENEX.Business.UserAchievement(){
                AchievementId = record.AchievementId,
                AchievementType = record.AchievementType,
                Level = record.Level,
                Amount = record.Amount,
                SocialAchievementSubmitted = record.SocialAchievementSubmitted,
                };
        }

        /// <summary>
        /// A field added to one mapper must be added to the other, or the record built for Insert
        /// and Update carries the row type's default for it.
        /// </summary>
        private static QUARENEX.Models.DB.UserAchievement MapToRecord (QUARENEX.Business.UserAchievement item)
        {
            return new QUARENEX.Models.DB.UserAchievement(){
                AchievementId = item.AchievementId,
                AchievementType = item.AchievementType,
                Level = item.Level,
                Amount = item.Amount,
                SocialAchievementSubmitted = item.SocialAchievementSubmitted,
                };
        }

        public static IEnumerable<QUARENEX.Business.UserAchievement> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UserAchievement>().ToList().Select(Map);
        }

        public static void Create(QUARENEX.Business.UserAchievement item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(MapToRecord(item));
        }

        /// <summary>
        /// The item itself is not kept; changes made to it after this call reach the connection
        /// only when Save runs again.
        /// </summary>
        public static void Save(QUARENEX.Business.UserAchievement item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Update(MapToRecord(item));
        }
    }
}
