/*
 * Reads every StoreProduct row and turns each into a business StoreProduct with its Icon, store
 * type, consumable flag, per-device show flags, order, reward group, purchase, Sku and bundle
 * fields.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class StoreProductDao
    {
        /// <summary>
        /// Fourteen straight assignments with no conversion step: a type change on one side
        /// compiles only if an implicit conversion exists, and then the value passes through that
        /// conversion silently.
        /// </summary>
        private static QUARENEX.Business.StoreProduct Map (QUARENEX.Models.DB.StoreProduct record)
        {
            return new QUARENEX.Business.StoreProduct(){
                                                   StoreProductId = record.StoreProductId,
                                                   Icon = record.Icon,
                                                   StoreType = record.StoreType,
                                                   IsConsumable = record.IsConsumable,
                                                   IPadShow = record.IPadShow,
                                                   IPhoneShow = record.IPhoneShow,
                                                   Order = record.Order,
                                                   RewardGroup = record.RewardGroup,
                                                   PurchaseType = record.PurchaseType,
                                                   PurchaseCost = record.PurchaseCost,
                                                   Sku = record.Sku,
                                                   BundleDuration = record.BundleDuration,
                                                   BundleValueSku = record.BundleValueSku,
                                                   DiscountText = record.DiscountText,
                                                   };
        }

        /// <summary>
        /// Products come back in table order, not sorted by Order, and IPadShow and IPhoneShow are
        /// not applied as filters here either.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.StoreProduct> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.StoreProduct>()
                .ToList()
                .Select(Map);
        }
    }
}
