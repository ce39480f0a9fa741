/*
 * Turns every row of the Reward table into a business Reward carrying its RewardGroup, RewardType,
 * RewardReferenceId and RewardAmount.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class RewardDao
    {
        private static QUARENEX.Business.Reward Map (QUARENEX.Models.DB.Reward record)
        {
            return new QUARENEX.Business.Reward(){
                                                   RewardId = record.RewardId,
                                                   RewardGroup = record.RewardGroup,
                                                   RewardType = record.RewardType,
                                                   RewardReferenceId = record.RewardReferenceId,
                                                   RewardAmount = record.RewardAmount,
                                                   };
        }

        /// <summary>
        /// Callers that enumerate the result more than once get a fresh set of Reward objects each
        /// time, since Select is evaluated lazily over the loaded list.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.Reward> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.Reward>()
                .ToList()
                .Select(Map);
        }
    }
}
