/*
 * Loads every inventory level row and maps it to a business object with level, count and upgrade
 * currency type and amount; unlike the other rows, no separate id field is copied, only Level.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class InventoryLevelDao
    {
        private static QUARENEX.Business.InventoryLevel Map (QUARENEX.Models.DB.InventoryLevel record)
        {
            return new QUARENEX.Business.InventoryLevel(){
                Level = record.Level,
                Count = record.Count,
                UpgradeCurrencyType = record.UpgradeCurrencyType,
                UpgradeCurrencyAmount = record.UpgradeCurrencyAmount,
                };
        }

        public static IEnumerable<QUARENEX.Business.InventoryLevel> GetAll()
        {
            // Nothing is filtered or sorted here.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.InventoryLevel>().ToList().Select(Map);
        }
    }
}
