/*
 * Row class keyed by FBInviteRewardId storing an integer InviteState.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class UserFBInviteReward
    {
        [PrimaryKey]
        public int FBInviteRewardId { get; set; }
        public int InviteState { get; set; }
    }
}
