/*
 * Match config row with a ShopGachaId, a diner level range and a weight; its rewards are
 * ShopMatchReward rows under the same ShopMatchId.
 */
using System.Reflection.Emit; 
using System.Linq.Expressions; 

namespace QUARENEX.Business
{
	public class ShopMatch
	{
		public ShopMatch()
		{
		}

		public int ShopMatchId { get; set;}
		public int ShopGachaId { get; set;}
		public int StartDinerLevel { get; set;}
		public int EndDinerLevel { get; set;}
		public float Weight { get; set;}
	}
}
