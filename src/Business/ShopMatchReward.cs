/*
 * Reward entry for a ShopMatchId, with a MatchRewardType string and a rarity. MatchRewardType
 * lists the allowed strings.
 */
using System.Reflection.Emit; 
using System.Linq.Expressions; 

namespace QUARENEX.Business
{
	public class ShopMatchReward
	{
		public ShopMatchReward()
		{
		}

		public int ShopMatchRewardId { get; set;}
		public int ShopMatchId { get; set;}
		public string MatchRewardType { get; set;}
		public int Rarity { get; set;}
	}

	/// <summary>
	/// Shares Gem, Cash and MagicPowder with RewardType, but has four numbered ingredient values
	/// instead of a single Ingredient.
	/// </summary>
	public class MatchRewardType
	{
		public const string Gem = "Gem";
		public const string Cash = "Cash";
		public const string MagicPowder = "MagicPowder";
		public const string Ingredient1 = "Ingredient1";
		public const string Ingredient2 = "Ingredient2";
		public const string Ingredient3 = "Ingredient3";
		public const string Ingredient4 = "Ingredient4";
	}
}
