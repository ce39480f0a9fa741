namespace QUARENEX.Business
{
	/// <summary>
	/// InviteState: 0 not reached, 1 reached and not collected, 2 collected.
	/// </summary>
	public class UserFBInviteReward
	{
		public UserFBInviteReward()
		{
		}

		public int FBInviteRewardId { get; set;}
		public int InviteState { get; set;}

		// not saved: filled by UserService
		public FBInviteReward FBInviteReward { get; set;}
	}
}
