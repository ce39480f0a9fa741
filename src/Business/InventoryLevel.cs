/*
 * Settable record tying a level number to a count and to an upgrade cost given as a currency type
 * string and amount.
 */
using UnityEngine;

namespace QUARENEX.Business
{
	public class InventoryLevel
	{
		public InventoryLevel()
		{
		}

		public int Level { get; set;}
		public int Count { get; set;}
		public string UpgradeCurrencyType { get; set;}
		public int UpgradeCurrencyAmount { get; set;}
	}
}
