/*
 * Converts player skill data between the database row type QUARENEX.Models.DB.UserPlayerSkill and
 * the business type QUARENEX.Business.UserPlayerSkill. It reads and writes those rows through the
 * static Connection of Melsatra.Data.IDataAccessObjectExtensionMethods. Each mapping builds a new
 * object, so a business object never shares an instance with a record.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UserPlayerSkillDao
    {
        private static QUARENEX.Business.UserPlayerSkill Map (QUARENEX.Models.DB.UserPlayerSkill record)
        {
            return new QUARENEX.Business.UserPlayerSkill(){
                PlayerSkillId = record.PlayerSkillId,
                Level = record.Level,
                IsNew = record.IsNew,
                };
        }

        private static QUARENEX.Models.DB.UserPlayerSkill MapToRecord (QUARENEX.Business.UserPlayerSkill item)
        {
            return new QUARENEX.Models.DB.UserPlayerSkill(){
                PlayerSkillId = item.PlayerSkillId,
                Level = item.Level,
                IsNew = item.IsNew,
                };
        }

        public static IEnumerable<QUARENEX.Business.UserPlayerSkill> GetAll()
        {
            // ToList reads the whole table once, but Select(Map) is lazy: each enumeration of the
            // returned sequence maps again and yields new, separate business objects.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UserPlayerSkill>().ToList().Select(Map);
        }

        public static void Create(QUARENEX.Business.UserPlayerSkill item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(MapToRecord(item));
        }

        public static void Save(QUARENEX.Business.UserPlayerSkill item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Update(MapToRecord(item));
        }
    }
}
