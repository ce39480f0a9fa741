/*
 * Row class keyed by Level, holding a Count plus UpgradeCurrencyType and UpgradeCurrencyAmount
 * columns.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class InventoryLevel
    {
        [PrimaryKey]
        public int Level { get; set; }
        public int Count { get; set; }
        public string UpgradeCurrencyType { get; set; }
        public int UpgradeCurrencyAmount { get; set; }
    }
}
