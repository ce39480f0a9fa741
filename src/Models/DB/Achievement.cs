/*
 * Row class for the Achievement table, keyed by AchievementId and read by AchievementDao.GetAll.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class Achievement
    {
        [PrimaryKey]
        public int AchievementId { get; set; }
        public string AchievementType { get; set; }
        public int Level { get; set; }
    }
}
