/*
 * Unlike Achievement, this row class is keyed by the AchievementType string, so it holds at most
 * one row per type.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class UserAchievement
    {
        public int AchievementId { get; set; }
        [PrimaryKey]
        public string AchievementType { get; set; }
        public int Level { get; set; }
        public int Amount { get; set; }
        public bool SocialAchievementSubmitted { get; set; }
    }
}
