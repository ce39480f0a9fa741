/*
 * Row class keyed by RewardId; RewardGroup is a plain column, so many rows can share one group.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class Reward
    {
        [PrimaryKey]
        public int RewardId { get; set; }
        public int RewardGroup { get; set; }
        public string RewardType { get; set; }
        public int RewardReferenceId { get; set; }
        public int RewardAmount { get; set; }
    }
}
