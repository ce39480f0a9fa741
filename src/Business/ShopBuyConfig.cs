/*
 * Shop purchase config: for a slot and a diner level range it names an ingredient and quantity, an
 * unlock type and amount, a weight and an event id.
 */
using UnityEngine;

namespace QUARENEX.Business
{
	public class ShopBuyConfig
	{
		public ShopBuyConfig()
		{
		}

		public int ShopBuyConfigId { get; set;}
		public int Slot { get; set;}
		public int StartDinerLevel { get; set;}
		public int EndDinerLevel { get; set;}
		public int IngredientId { get; set;}
		public int Quantity { get; set;}
		public string UnlockType { get; set;}
		public int UnlockRequireAmount { get; set;}
		public float Weight { get; set;}
		public int EventId { get; set;}
	}
}
