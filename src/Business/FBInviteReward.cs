/*
 * An invite reward row: its id and a RequireCount number.
 */
namespace QUARENEX.Business
{
	public class FBInviteReward
	{
		public FBInviteReward()
		{
		}

		public int FBInviteRewardId { get; set;}
		public int RequireCount { get; set;}
	}
}
