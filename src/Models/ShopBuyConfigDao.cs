/*
 * Reads every ShopBuyConfig row and returns it as a business ShopBuyConfig, copying slot,
 * diner-level range, ingredient and quantity, unlock type and amount, weight and EventId
 * unchanged.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class ShopBuyConfigDao
    {
        /// <summary>
        /// Values are copied without checks: nothing here ensures StartDinerLevel is at most
        /// EndDinerLevel or that Weight is positive, so any such rule must be kept by the table
        /// data or by whoever uses the result.
        /// </summary>
        private static QUARENEX.Business.ShopBuyConfig Map (QUARENEX.Models.DB.ShopBuyConfig record)
        {
            return new QUARENEX.Business.ShopBuyConfig(){
                                                   ShopBuyConfigId = record.ShopBuyConfigId,
                                                   Slot = record.Slot,
                                                   StartDinerLevel = record.StartDinerLevel,
                                                   EndDinerLevel = record.EndDinerLevel,
                                                   IngredientId = record.IngredientId,
                                                   Quantity = record.Quantity,
                                                   UnlockType = record.UnlockType,
                                                   UnlockRequireAmount = record.UnlockRequireAmount,
                                                   Weight = record.Weight,
                                                   EventId = record.EventId,
                                                   };
        }

        /// <summary>
        /// No rows are filtered by level or event here; the caller receives the full table.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.ShopBuyConfig> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.ShopBuyConfig>()
                .ToList()
                .Select(Map);
        }
    }
}
