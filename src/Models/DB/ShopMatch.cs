/*
 * Row class keyed by ShopMatchId with a ShopGachaId, a StartDinerLevel and EndDinerLevel pair and
 * a float Weight.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class ShopMatch
    {
        [PrimaryKey]
        public int ShopMatchId { get; set; }
        public int ShopGachaId { get; set; }
        public int StartDinerLevel { get; set; }
        public int EndDinerLevel { get; set; }
        public float Weight { get; set; }
    }
}
