/*
 * Maps a shop slot number to the diner level that unlocks it.
 */
using UnityEngine;

namespace QUARENEX.Business
{
	public class ShopSlot
	{
		public ShopSlot()
		{
		}

		public int ShopSlotId { get; set;}
		public int Slot { get; set;}
		public int UnlockDinerLevel { get; set;}
	}
}
