/*
 * Row class for the Buff table keyed by BuffId; BuffDao copies all four columns into business
 * objects.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class Buff
    {
        [PrimaryKey]
        public int BuffId { get; set; }
        public float Amount { get; set; }
        public string Icon { get; set; }
        public string BigIcon { get; set; }
    }
}
