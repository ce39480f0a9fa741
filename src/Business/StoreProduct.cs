/*
 * Store product record holding per-device display flags, ordering, a RewardGroup, purchase type
 * and cost, a Sku, bundle fields and discount text. Constant classes list the store types, the
 * purchase types and the starter pack action states.
 */
using System.Reflection.Emit; 
using System.Linq.Expressions; 

namespace QUARENEX.Business
{
	public class StoreProduct
	{
		public StoreProduct()
		{
		}

		public int StoreProductId { get; set;}
		public string Icon { get; set;}
		public string StoreType { get; set;}
		public bool IsConsumable { get; set;}
		public bool IPadShow { get; set;}
		public bool IPhoneShow { get; set;}
		public int Order { get; set;}
		public int RewardGroup { get; set;}
		public string PurchaseType { get; set;}
		/// <summary>
		/// Stored as float, unlike the int currency amounts elsewhere in these records.
		/// </summary>
		public float PurchaseCost { get; set;}
		public string Sku { get; set;}
		public int BundleDuration { get; set;}
		public string BundleValueSku { get; set;}
		public string DiscountText { get; set;}
	}

	public class StoreType
	{
		public const string Booster = "Booster";
		public const string StoreBundle = "StoreBundle";
		public const string Store = "Store";
		public const string StarterPack = "StarterPack";
	}
		
	/// <summary>
	/// Two purchase routes: IAP and Gem.
	/// </summary>
	public class PurchaseType
	{
		public const string IAP = "IAP";
		public const string Gem = "Gem";
	}

	/// <summary>
	/// StoreProduct itself does not reference this class; it only names two string states.
	/// </summary>
	public class StarterPackActionType
	{
		public const string Active = "Active";
		public const string Cooldown = "Cooldown";
	}
}
