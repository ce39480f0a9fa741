/*
 * Row class keyed by ShopGachaBonusId; ShopGachaId is a plain column, so several rows can share
 * one gacha, each with a diner-level span, two currency pairs, bonus coin values and Weight.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class ShopGachaBonus
    {
        [PrimaryKey]
        public int ShopGachaBonusId { get; set; }
        public int ShopGachaId { get; set; }
        public int StartDinerLevel { get; set; }
        public int EndDinerLevel { get; set; }
        public string CurrencyType1 { get; set; }
        public int CurrencyAmount1 { get; set; }
        public string CurrencyType2 { get; set; }
        public int CurrencyAmount2 { get; set; }
        public int BonusCoinCount { get; set; }
        public int BonusCoinAmount { get; set; }
        public float Weight { get; set; }
    }
}
