/*
 * Reads every Tool row and maps each to a business Tool carrying its type, rarity, order, unlock
 * rule, GachaTime, skill type and amount, and the animator, icon and four SFX names.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class ToolDao
    {
        /// <summary>
        /// Seventeen properties are copied one to one; UnlockType, UnlockRequireAmount and
        /// UnlockReferenceId travel together and are not checked against each other here.
        /// </summary>
        private static QUARENEX.Business.Tool Map (QUARENEX.Models.DB.Tool record)
        {
            return new QUARENEX.Business.Tool(){
                                                   ToolId = record.ToolId,
                                                   ToolType = record.ToolType,
                                                   Rarity = record.Rarity,
                                                   Order = record.Order,
                                                   UnlockDinerLevel = record.UnlockDinerLevel,
                                                   UnlockType = record.UnlockType,
                                                   UnlockRequireAmount = record.UnlockRequireAmount,
                                                   UnlockReferenceId = record.UnlockReferenceId,
                                                   GachaTime = record.GachaTime,
                                                   ToolSkillType = record.ToolSkillType,
                                                   ToolSkillAmount = record.ToolSkillAmount,
                                                   AnimatorName = record.AnimatorName,
                                                   Icon = record.Icon,
                                                   SFXCook = record.SFXCook,
                                                   SFXRush = record.SFXRush,
                                                   SFXReady = record.SFXReady,
                                                   SFXCollect = record.SFXCollect,
                                                   };
        }

        /// <summary>
        /// ToList loads the full table into memory in one step; the Select that follows is
        /// deferred, so re-enumerating the result maps the same rows again into new Tool objects,
        /// and an empty table yields an empty sequence.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.Tool> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.Tool>()
                .ToList()
                .Select(Map);
        }
    }
}
