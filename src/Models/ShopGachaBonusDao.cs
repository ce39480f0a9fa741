/*
 * Loads every ShopGachaBonus row, each tied to a ShopGachaId and a diner-level range, and maps it
 * into a business ShopGachaBonus with two currency type and amount pairs, bonus coin figures and a
 * weight.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class ShopGachaBonusDao
    {
        /// <summary>
        /// The numbered pairs are copied position for position, so CurrencyType1 stays with
        /// CurrencyAmount1 and CurrencyType2 with CurrencyAmount2; swapping a line would pair a
        /// type with the wrong amount.
        /// </summary>
        private static QUARENEX.Business.ShopGachaBonus Map (QUARENEX.Models.DB.ShopGachaBonus record)
        {
            return new QUARENEX.Business.ShopGachaBonus(){
                                                   ShopGachaBonusId = record.ShopGachaBonusId,
                                                   ShopGachaId = record.ShopGachaId,
                                                   StartDinerLevel = record.StartDinerLevel,
                                                   EndDinerLevel = record.EndDinerLevel,
                                                   CurrencyType1 = record.CurrencyType1,
                                                   CurrencyAmount1 = record.CurrencyAmount1,
                                                   CurrencyType2 = record.CurrencyType2,
                                                   CurrencyAmount2 = record.CurrencyAmount2,
                                                   BonusCoinCount = record.BonusCoinCount,
                                                   BonusCoinAmount = record.BonusCoinAmount,
                                                   Weight = record.Weight,
                                                   };
        }

        /// <summary>
        /// The full table is returned; rows are not grouped by ShopGachaId or ordered by level.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.ShopGachaBonus> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.ShopGachaBonus>()
                .ToList()
                .Select(Map);
        }
    }
}
