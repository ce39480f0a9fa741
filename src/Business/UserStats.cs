/*
 * A single statistics row of plain counters and flags with no change events. The three Cache
 * fields hold an event id, a level and a long start time.
 */
namespace QUARENEX.Business
{
	public class UserStats
	{
		public UserStats()
		{
		}

		public int UserStatsId { get; set;}
		public bool UsedCheat { get; set;}
		public int WinFoodQuizCount { get; set;}
		public int UseMagicPowderCount { get; set;}
		public int CookCount { get; set;}
		public int ShinyCookCount { get; set;}
		public int LevelDishCount { get; set;}
		public bool FacebookButtonShown { get; set;}
		public bool FacebookShared { get; set;}
		public int FBInviteOverlayCount { get; set;}
		public int FBInviteAcceptCount { get; set;}
		public bool HighRatingButtonClicked { get; set;}
		public int CacheEventId { get; set;}
		public int CacheEventLevel { get; set;}
		public long CacheEventLevelStartTime { get; set;}
	}
}
