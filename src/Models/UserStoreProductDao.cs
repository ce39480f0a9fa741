/*
 * Maps per-product purchase counts between the database record and the business UserStoreProduct,
 * copying StoreProductId and PurchaseCount both ways. GetAll loads all rows, Create inserts a new
 * row, and Save updates from the item.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UserStoreProductDao
    {
        private static QUARENEX.Business.UserStoreProduct Map (QUARENEX.Models.DB.UserStoreProduct record)
        {
            return new QUARENEX.Business.UserStoreProduct(){
                StoreProductId = record.StoreProductId,
                PurchaseCount = record.PurchaseCount,
                };
        }

        private static QUARENEX.Models.DB.UserStoreProduct MapToRecord (QUARENEX.Business.UserStoreProduct item)
        {
            return new QUARENEX.Models.DB.UserStoreProduct(){
                StoreProductId = item.StoreProductId,
                PurchaseCount = item.PurchaseCount,
                };
        }

        public static IEnumerable<QUARENEX.Business.UserStoreProduct> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UserStoreProduct>().ToList().Select(Map);
        }

        public static void Create(QUARENEX.Business.UserStoreProduct item)
        {
            // Create copies nothing back into the item; the StoreProductId the item carries is the
            // one written.
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(MapToRecord(item));
        }

        public static void Save(QUARENEX.Business.UserStoreProduct item)
        {
            // PurchaseCount is stored as given and no increment happens here, so the caller adds
            // to the count before calling.
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Update(MapToRecord(item));
        }
    }
}
