/*
 * Reads every ShopSlot row and returns a business ShopSlot per row with its Slot number and
 * UnlockDinerLevel.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class ShopSlotDao
    {
        /// <summary>
        /// Three fields copied one to one.
        /// </summary>
        private static QUARENEX.Business.ShopSlot Map (QUARENEX.Models.DB.ShopSlot record)
        {
            return new QUARENEX.Business.ShopSlot(){
                                                   ShopSlotId = record.ShopSlotId,
                                                   Slot = record.Slot,
                                                   UnlockDinerLevel = record.UnlockDinerLevel,
                                                   };
        }

        /// <summary>
        /// Row order follows the connection, not Slot; callers needing slots in order have to sort
        /// the result.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.ShopSlot> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.ShopSlot>()
                .ToList()
                .Select(Map);
        }
    }
}
