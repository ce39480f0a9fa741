/*
 * Row class keyed by ShopGachaId holding a GameMode string, Step and retry settings, refill time
 * and gem columns, event energy fields and an UnlockByToolType string.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class ShopGacha
    {
        [PrimaryKey]
        public int ShopGachaId { get; set; }
        public string GameMode { get; set; }
        public int Step { get; set; }
        public int RetryStep { get; set; }
        public string RetryCurrencyType { get; set; }
        public int RetryCurrencyAmount { get; set; }
        public int RefillEnergyTime { get; set; }
        public int RefillGem { get; set; }
        public int EventId { get; set; }
        public int EventGachaEnergy { get; set; }
        public string UnlockByToolType { get; set; }
    }
}
