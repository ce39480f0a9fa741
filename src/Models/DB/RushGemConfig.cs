/*
 * Row class keyed by RushGemId pairing a RemainTime with a SecondPerGem integer.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class RushGemConfig
    {
        [PrimaryKey]
        public int RushGemId { get; set; }
        public int RemainTime { get; set; }
        public int SecondPerGem { get; set; }
    }
}
