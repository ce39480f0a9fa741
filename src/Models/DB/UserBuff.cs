/*
 * Row class keyed by BuffId, one row per buff, with a float BuffAmount and RemainTime.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class UserBuff
    {
        [PrimaryKey]
        public int BuffId { get; set; }
        public float BuffAmount { get; set; }
        public int RemainTime { get; set; }
    }
}
