/*
 * Row class keyed by Slot, naming the ShopBuyConfigId in that slot and an IsBought flag.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class UserShopSlot
    {
        [PrimaryKey]
        public int Slot { get; set; }
        public int ShopBuyConfigId { get; set; }
        public bool IsBought { get; set; }
    }
}
