/*
 * A daily bonus row pairing a day number with a reward group.
 */
namespace QUARENEX.Business
{
	public class DailyBonus
	{
		public DailyBonus()
		{
		}

		public int Day { get; set;}
		public int RewardGroup { get; set;}
	}
}
