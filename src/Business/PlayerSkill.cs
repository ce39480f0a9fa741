/*
 * Record for a player skill with icon, unlocking diner level and display order, plus its known ids
 * as constants. Per-level values sit in PlayerSkillLevel under the same PlayerSkillId.
 */
using UnityEngine;

namespace QUARENEX.Business
{
	public class PlayerSkill
	{
		public PlayerSkill()
		{
		}

		public int PlayerSkillId { get; set;}
		public string Icon { get; set;}
		public int UnlockDinerLevel { get; set;}
		public int Order { get; set;}
	}

	public class PlayerSkillId
	{
		/// <summary>
		/// Ids are not contiguous: 2 has no constant here.
		/// </summary>
		public const int BonusShopGachaStep = 1;
		public const int ShopBuyRefreshTimeBuff = 3;
		/// <summary>
		/// ReduceTime (4–9) and FVBuff (10–15) run through the same tool name order: Pan, Pot,
		/// Oven, Fryer, Fridge, Grill.
		/// </summary>
		public const int PanReduceTime = 4;
		public const int PotReduceTime = 5;
		public const int OvenReduceTime = 6;
		public const int FryerReduceTime = 7;
		public const int FridgeReduceTime = 8;
		public const int GrillReduceTime = 9;
		public const int PanFVBuff = 10;
		public const int PotFVBuff = 11;
		public const int OvenFVBuff = 12;
		public const int FryerFVBuff = 13;
		public const int FridgeFVBuff = 14;
		public const int GrillFVBuff = 15;
		public const int NormalGachaBonusEnergy = 16;
		public const int EventFVBuff = 17;
	}
}
