/*
 * Row class keyed by Day, pairing each day with a RewardGroup; read by DailyBonusDao.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class DailyBonus
    {
        [PrimaryKey]
        public int Day { get; set; }
        public int RewardGroup { get; set; }
    }
}
