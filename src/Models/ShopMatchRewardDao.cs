/*
 * Loads all ShopMatchReward rows and maps each to a business ShopMatchReward holding its
 * ShopMatchId, MatchRewardType and Rarity.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class ShopMatchRewardDao
    {
        /// <summary>
        /// Map keeps the ShopMatchId value as is; it does not check that a matching ShopMatch row
        /// exists.
        /// </summary>
        private static QUARENEX.Business.ShopMatchReward Map (QUARENEX.Models.DB.ShopMatchReward record)
        {
            return new QUARENEX.Business.ShopMatchReward(){
                                                   ShopMatchRewardId = record.ShopMatchRewardId,
                                                   ShopMatchId = record.ShopMatchId,
                                                   MatchRewardType = record.MatchRewardType,
                                                   Rarity = record.Rarity,
                                                   };
        }

        /// <summary>
        /// Each call issues a fresh whole-table query, with no caching between calls.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.ShopMatchReward> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.ShopMatchReward>()
                .ToList()
                .Select(Map);
        }
    }
}
