/*
 * Row class keyed by ShopSlotId mapping each Slot number to an UnlockDinerLevel.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class ShopSlot
    {
        [PrimaryKey]
        public int ShopSlotId { get; set; }
        public int Slot { get; set; }
        public int UnlockDinerLevel { get; set; }
    }
}
