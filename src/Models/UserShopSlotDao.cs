/*
 * Moves shop slot rows between storage and the business UserShopSlot, copying Slot,
 * ShopBuyConfigId and IsBought both ways. GetAll reads every row, Create inserts and Save updates
 * the record built from the given item, so whatever the item holds at call time is what gets
 * written.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UserShopSlotDao
    {
        private static QUARENEX.Business.UserShopSlot Map (QUARENEX.Models.DB.UserShopSlot record)
        {
            return new QUARENEX.Business.UserShopSlot(){
                Slot = record.Slot,
                ShopBuyConfigId = record.ShopBuyConfigId,
                IsBought = record.IsBought,
                };
        }

        private static QUARENEX.Models.DB.UserShopSlot MapToRecord (QUARENEX.Business.UserShopSlot item)
        {
            return new QUARENEX.Models.DB.UserShopSlot(){
                Slot = item.Slot,
                ShopBuyConfigId = item.ShopBuyConfigId,
                IsBought = item.IsBought,
                };
        }

        public static IEnumerable<QUARENEX.Business.UserShopSlot> GetAll()
        {
            // Rows come back in whatever order the table yields them; nothing here sorts by Slot.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UserShopSlot>().ToList().Select(Map);
        }

        public static void Create(QUARENEX.Business.UserShopSlot item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(MapToRecord(item));
        }

        public static void Save(QUARENEX.Business.UserShopSlot item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Update(MapToRecord(item));
        }
    }
}
