namespace QUARENEX.Business
{
	/// <summary>
	/// Event point milestone of a festival; reaching RequireEventPoint grants RewardGroup.
	/// </summary>
	public class EventReward
	{
		public EventReward()
		{
		}

		public int EventRewardId { get; set;}
		public int FestivalType { get; set;}
		public int RequireEventPoint { get; set;}
		public int RewardGroup { get; set;}
	}
}
