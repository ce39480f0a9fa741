/*
 * Row class keyed by ShopGachaId holding Energy, MaxEnergy and EnergyRefreshRemainTime integers.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class UserShopGacha
    {
        [PrimaryKey]
        public int ShopGachaId { get; set; }
        public int Energy { get; set; }
        public int MaxEnergy { get; set; }
        public int EnergyRefreshRemainTime { get; set; }
    }
}
