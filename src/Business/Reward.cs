/*
 * Reward row in which RewardGroup is an int that several rows may share, and RewardType with
 * RewardReferenceId and RewardAmount describe what is granted. RewardType lists the type strings
 * as constants.
 */
using System.Reflection.Emit; 
using System.Linq.Expressions; 

namespace QUARENEX.Business
{
	public class Reward
	{
		public Reward()
		{
		}

		public int RewardId { get; set;}
		public int RewardGroup { get; set;}
		public string RewardType { get; set;}
		public int RewardReferenceId { get; set;}
		public int RewardAmount { get; set;}
	}

	public class RewardType
	{
		public const string Coin = "Coin";
		public const string Gem = "Gem";
		public const string Cash = "Cash";
		public const string MagicPowder = "MagicPowder";
		public const string Ingredient = "Ingredient";
		public const string Customization = "Customization";
		public const string Tool = "Tool";
		public const string Buff = "Buff";
	}
}
