/*
 * Row class keyed by EventRewardId linking a FestivalType and a RequireEventPoint value to a
 * RewardGroup.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class EventReward
    {
        [PrimaryKey]
        public int EventRewardId { get; set; }
        public int FestivalType { get; set; }
        public int RequireEventPoint { get; set; }
        public int RewardGroup { get; set; }
    }
}
