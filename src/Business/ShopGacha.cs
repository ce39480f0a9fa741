/*
 * Gacha configuration per ShopGachaId: game mode, step and retry settings, energy refill time and
 * gem cost, event id and energy, and a tool type that unlocks it.
 */
using UnityEngine;

namespace QUARENEX.Business
{
	public class ShopGacha
	{
		public ShopGacha()
		{
		}

		public int ShopGachaId { get; set;}
		/// <summary>
		/// Expected to hold a GameMode constant, Pattern or Match, though any string is accepted.
		/// </summary>
		public string GameMode { get; set;}
		public int Step { get; set;}
		public int RetryStep { get; set;}
		public string RetryCurrencyType { get; set;}
		public int RetryCurrencyAmount { get; set;}
		public int RefillEnergyTime { get; set;}
		public int RefillGem { get; set;}
		public int EventId { get; set;}
		public int EventGachaEnergy { get; set;}
		public string UnlockByToolType { get; set;}
	}
		
	public class GameMode
	{
		public const string Pattern = "Pattern";
		public const string Match = "Match";
	}
}
