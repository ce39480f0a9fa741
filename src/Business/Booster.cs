/*
 * A booster row: an id paired with a reward group number.
 */
namespace QUARENEX.Business
{
	public class Booster
	{
		public Booster()
		{
		}

		public int BoosterId { get; set;}
		public int RewardGroup { get; set;}
	}
}
