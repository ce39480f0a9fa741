/*
 * Loads every row of the PlayerSkill table through the shared Connection and turns each into a
 * business PlayerSkill object, copying four fields one to one.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class PlayerSkillDao
    {
        /// <summary>
        /// Builds a new business object per record; only the four assigned properties are set, and
        /// any other property keeps whatever its constructor gives it.
        /// </summary>
        private static QUARENEX.Business.PlayerSkill Map (QUARENEX.Models.DB.PlayerSkill record)
        {
            return new QUARENEX.Business.PlayerSkill(){
                                                   PlayerSkillId = record.PlayerSkillId,
                                                   Icon = record.Icon,
                                                   UnlockDinerLevel = record.UnlockDinerLevel,
                                                   Order = record.Order,
                                                   };
        }

        public static IEnumerable<QUARENEX.Business.PlayerSkill> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.PlayerSkill>()
                .ToList()
                .Select(Map);
        }
    }
}
