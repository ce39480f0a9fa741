/*
 * Row class keyed by StoreProductId counting purchases in PurchaseCount.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class UserStoreProduct
    {
        [PrimaryKey]
        public int StoreProductId { get; set; }
        public int PurchaseCount { get; set; }
    }
}
