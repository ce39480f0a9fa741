/*
 * Output type strings for trigger event options: None; earnings of currencies, ingredients or FV;
 * a customization unlock; and paired increase and decrease effects on cook period, shop price and
 * shop refresh time.
 */
using System.Reflection.Emit; 
using System.Linq.Expressions; 

namespace QUARENEX.Business
{
	public class TriggerEventOutputType
	{
		public const string None = "None";
		public const string EarnCoin = "EarnCoin";
		public const string EarnGem = "EarnGem";
		public const string EarnCash = "EarnCash";
		public const string EarnMagicPowder = "EarnMagicPowder";
		public const string EarnIngredient = "EarnIngredient";
		public const string EarnFV = "EarnFV";
		public const string UnlockCustomization = "UnlockCustomization";
		/// <summary>
		/// Increase and Decrease are separate strings rather than one type with a signed amount.
		/// </summary>
		public const string IncreaseCookPeriod = "IncreaseCookPeriod";
		public const string DecreaseCookPeriod = "DecreaseCookPeriod";
		public const string AutoMagicPowder = "AutoMagicPowder";
		public const string IncreaseShopPrice = "IncreaseShopPrice";
		public const string DecreaseShopPrice = "DecreaseShopPrice";
		public const string IncreaseShopRefreshTime = "IncreaseShopRefreshTime";
		public const string DecreaseShopRefreshTime = "DecreaseShopRefreshTime";
	}
}
