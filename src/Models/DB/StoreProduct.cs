/*
 * Row class keyed by StoreProductId: Icon, StoreType, consumable and per-device show flags, Order,
 * RewardGroup, purchase type and float cost, Sku, bundle duration and sku, and DiscountText.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class StoreProduct
    {
        [PrimaryKey]
        public int StoreProductId { get; set; }
        public string Icon { get; set; }
        public string StoreType { get; set; }
        public bool IsConsumable { get; set; }
        public bool IPadShow { get; set; }
        public bool IPhoneShow { get; set; }
        public int Order { get; set; }
        public int RewardGroup { get; set; }
        public string PurchaseType { get; set; }
        /// <summary>
        /// PurchaseCost is a float, so its values are held with single-precision rounding.
        /// </summary>
        public float PurchaseCost { get; set; }
        public string Sku { get; set; }
        public int BundleDuration { get; set; }
        public string BundleValueSku { get; set; }
        public string DiscountText { get; set; }
    }
}
