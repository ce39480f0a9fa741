/*
 * Reads the whole PlayerSkillLevel table and returns it as business PlayerSkillLevel objects, each
 * a field-by-field copy of one row carrying its level, amount and upgrade currency type and
 * amount.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class PlayerSkillLevelDao
    {
        private static QUARENEX.Business.PlayerSkillLevel Map (QUARENEX.Models.DB.PlayerSkillLevel record)
        {
            return new QUARENEX.Business.PlayerSkillLevel(){
                                                   PlayerSkillLevelId = record.PlayerSkillLevelId,
                                                   PlayerSkillId = record.PlayerSkillId,
                                                   Level = record.Level,
                                                   Amount = record.Amount,
                                                   UpgradeCurrencyType = record.UpgradeCurrencyType,
                                                   UpgradeCurrencyAmount = record.UpgradeCurrencyAmount,
                                                   };
        }

        /// <summary>
        /// ToList runs the query once, right here; the Select after it is deferred, so each
        /// enumeration of the result calls Map again and yields new objects.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.PlayerSkillLevel> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.PlayerSkillLevel>()
                .ToList()
                .Select(Map);
        }
    }
}
