/*
 * Row class keyed by FBInviteRewardId with a single RequireCount integer.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class FBInviteReward
    {
        [PrimaryKey]
        public int FBInviteRewardId { get; set; }
        public int RequireCount { get; set; }
    }
}
